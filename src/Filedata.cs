/*
 * Serializable save format: a timestamp plus props with integer scale, position and rotation.
 */
using System;

[Serializable]
public class Prop
{
    public string name;
    public int k;
    public int c;
    public int x;
    public int y;
    public int z;
}

[Serializable]
public class Props_data {
    public string last_update_time;
    public Prop[] props_data;
}

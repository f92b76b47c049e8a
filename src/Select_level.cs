/*
 * A component whose Start and Update bodies are both empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class Select_level : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }
}

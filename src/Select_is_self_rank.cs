/*
 * Button handler that redraws the Query_rank list in the view chosen by is_self.
 */
using UnityEngine;

public class Select_is_self_rank : MonoBehaviour
{
    public GameObject rank_list;
    public bool is_self;
    public void click() {
        rank_list.GetComponent<Query_rank>().update_view(is_self);
    }

}

/*
 * Moves the linked sort list back one page; Intent_select_sort sets page_object.
 */
using UnityEngine;

public class Last_page_button : MonoBehaviour {

    public GameObject page_object;
    public void click() {
        page_object.GetComponent<Intent_select_sort>().last_or_next_page(false);
    }
}

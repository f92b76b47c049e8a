/*
 * Switches the map list between online and local modes. intent_local 0 activates the online root
 * and its twelve list objects and hides the local list and local_delete. Any other value does the
 * reverse. Each button carrying this script sets its own intent_local, so the same select method
 * serves both the online and the local tab. Every listed object must be assigned, because all of
 * them are touched in both branches.
 */
using UnityEngine;

public class Selete_intent_local : MonoBehaviour
{
    //0为线上，1为本地
    public int intent_local;
    /// <summary>
    /// 线上组件集合
    /// </summary>
    public GameObject intent, intent_list1, intent_list2, intent_list3, intent_list4, intent_list5, intent_list6, intent_list7, intent_list8, intent_list9, intent_list10, intent_list11, intent_list12, local, local_delete;

    public void select() {
        // Only 0 counts as online; 1 and any other value take the local branch.
        if (intent_local == 0)
        {
            intent.SetActive(true);
            intent_list1.SetActive(true);
            intent_list2.SetActive(true);
            intent_list3.SetActive(true);
            intent_list4.SetActive(true);
            intent_list5.SetActive(true);
            intent_list6.SetActive(true);
            intent_list7.SetActive(true);
            intent_list8.SetActive(true);
            intent_list9.SetActive(true);
            intent_list10.SetActive(true);
            intent_list11.SetActive(true);
            intent_list12.SetActive(true);
            local.SetActive(false);
            local_delete.SetActive(false);
        }
        else
        {
            intent.SetActive(false);
            intent_list1.SetActive(false);
            intent_list2.SetActive(false);
            intent_list3.SetActive(false);
            intent_list4.SetActive(false);
            intent_list5.SetActive(false);
            intent_list6.SetActive(false);
            intent_list7.SetActive(false);
            intent_list8.SetActive(false);
            intent_list9.SetActive(false);
            intent_list10.SetActive(false);
            intent_list11.SetActive(false);
            intent_list12.SetActive(false);
            local.SetActive(true);
            local_delete.SetActive(true);
        }
    }
}

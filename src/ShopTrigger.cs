/*
 * Passes objects tagged Item that enter this trigger to the item and to the Shop singleton, and
 * tells the item when it leaves. Both are ignored while the parent is inactive.
 */
using UnityEngine;

public class ShopTrigger : MonoBehaviour {

    void OnTriggerEnter(Collider target)
    {
        if (!transform.parent.gameObject.activeInHierarchy) {
            return;
        }
        
        if(target.CompareTag("Item"))
        {
            Item item = target.GetComponent<Item>();
            item.OnItemSelected();
            Shop.Instance.ItemScrolled(item);
        }
    }

    void OnTriggerExit(Collider target)
    {
        if (!transform.parent.gameObject.activeInHierarchy) {
            return;
        }

        if(target.CompareTag("Item"))
        {
            Item item = target.GetComponent<Item>();
            item.OnItemDeselected();
        }
    }
}

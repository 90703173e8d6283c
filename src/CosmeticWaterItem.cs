/*
 * Displays one water tile in the cosmetics shop as a colour swatch with a price. Init stores the
 * id that CosmeticController.ResetStates later reads and applies the first state. ChangeState
 * shows exactly one of the three state panels. OnClick raises onClick, which CosmeticController
 * subscribes to.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

namespace Water
{
    public class CosmeticWaterItem : MonoBehaviour
    {
        public string id;
        public TextMeshProUGUI textPrice;
        public Image waterColor;
        public GameObject panelUnlocked, panelLocked, panelEquipped;

        public UnityEvent onClick = new UnityEvent();

        public void Init(string id, int price, Color color, CosmeticController.State state)
        {
            this.id = id;
            textPrice.text = price.ToString();

            waterColor.color = color;

            ChangeState(state);
        }

        public void ChangeState(CosmeticController.State state)
        {
            panelUnlocked.SetActive(state == CosmeticController.State.Unlocked);
            panelLocked.SetActive(state == CosmeticController.State.Locked);
            panelEquipped.SetActive(state == CosmeticController.State.Equipped);
        }

        public void OnClick()
        {
            onClick.Invoke();
        }
    }
}

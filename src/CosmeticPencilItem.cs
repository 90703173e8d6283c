/*
 * Displays one pencil tile in the cosmetics shop: Init stores the id, shows the price, the pencil
 * sprite and an ink colour swatch, then applies the state. ChangeState keeps exactly one of the
 * locked, unlocked and equipped panels active. OnClick forwards to onClick, which
 * CosmeticController subscribes to.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

namespace Water
{
    public class CosmeticPencilItem : MonoBehaviour
    {
        public string id;
        public TextMeshProUGUI textPrice;
        public Image pencilIcon;
        public Image inkColor;
        public GameObject panelUnlocked, panelLocked, panelEquipped;

        public UnityEvent onClick = new UnityEvent();

        public void Init(string id, int price, Sprite pencilSprite, Color color, CosmeticController.State state)
        {
            this.id = id;
            textPrice.text = price.ToString();

            pencilIcon.sprite = pencilSprite;
            inkColor.color = color;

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

/*
 * Displays one glass tile in the cosmetics shop and forwards its click to the onClick event, which
 * CosmeticController listens to. Init stores the id, shows the price, sets the glass sprite, tint
 * and face, and then applies the state. The stored id is what CosmeticController.ResetStates uses
 * to look up the tile's item later.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

namespace Water
{
    public class CosmeticGlassItem : MonoBehaviour
    {
        public string id;
        public TextMeshProUGUI textPrice;
        public Image glass;
        public Image faceIcon;
        public GameObject panelUnlocked, panelLocked, panelEquipped;

        public UnityEvent onClick = new UnityEvent();

        public void Init(string id, int price, Color color, Sprite glassSprite, Sprite faceIcon, CosmeticController.State state)
        {
            this.id = id;
            textPrice.text = price.ToString();

            glass.sprite = glassSprite;
            glass.color = color;

            this.faceIcon.sprite = faceIcon;
            // Resizes the face image to the size of its new sprite, since faces can differ in
            // size.
            this.faceIcon.SetNativeSize();

            ChangeState(state);
        }

        public void ChangeState(CosmeticController.State state)
        {
            // Exactly one of the three panels is active for any State value.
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

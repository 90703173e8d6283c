/*
 * Describes one pencil cosmetic: its sprite under Cosmetics/Pencils and the colour of its ink.
 * Price works as for glasses: 0 means free and is never looked up, and any other price goes
 * through the cosmetic_pencil remote group, keyed by the id without hyphens.
 */
using System;
using UnityEngine;
using Five;

namespace Water
{
    [Serializable]
    public class CosmeticPencil : CosmeticItem
    {
        public string resourcesName;
        public Color inkColor;

        public Sprite LoadSprite()
        {
            return Resources.Load<Sprite>("Cosmetics/Pencils/" + resourcesName);
        }

        public override void SetupRemoteVars()
        {
            if (price == 0) return;
            RemoteVars.Add("cosmetic_pencil", id.Replace("-", string.Empty), price);
        }

        public override int GetPrice()
        {
            if (price == 0) return 0;
            return RemoteVars.Get<int>("cosmetic_pencil", id.Replace("-", string.Empty));
        }
    }
}

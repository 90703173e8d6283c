/*
 * Describes one glass cosmetic: its sprite and face names under Resources, its tint, and its
 * price, which can be overridden by a remote value. A price of 0 marks the glass as free, so it is
 * never registered remotely and GetPrice returns 0 without a lookup. For a priced glass,
 * SetupRemoteVars registers the serialized price under the cosmetic_glass group, keyed by the id
 * without hyphens, and GetPrice reads that same key back.
 */
using System;
using UnityEngine;
using Five;

namespace Water
{
    [Serializable]
    public class CosmeticGlass : CosmeticItem
    {
        public string resourcesName;
        public Color color;

        public string faceSad;
        public string faceHappy;
        public string faceExcited;

        public Sprite LoadGlassSprite()
        {
            // Loads from the Resources folder Cosmetics/Glasses, with resourcesName as the file
            // name.
            return Resources.Load<Sprite>("Cosmetics/Glasses/" + resourcesName);
        }

        public Sprite LoadFaceSadSprite()
        {
            return Resources.Load<Sprite>("Cosmetics/Faces/" + faceSad);
        }

        public Sprite LoadFaceHappySprite()
        {
            return Resources.Load<Sprite>("Cosmetics/Faces/" + faceHappy);
        }

        public Sprite LoadFaceExcitedSprite()
        {
            return Resources.Load<Sprite>("Cosmetics/Faces/" + faceExcited);
        }

        public override void SetupRemoteVars()
        {
            if (price == 0) return;
            RemoteVars.Add("cosmetic_glass", id.Replace("-", string.Empty), price);
        }

        public override int GetPrice()
        {
            if (price == 0) return 0;
            return RemoteVars.Get<int>("cosmetic_glass", id.Replace("-", string.Empty));
        }
    }
}

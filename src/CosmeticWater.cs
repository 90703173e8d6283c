/*
 * Describes one water cosmetic by its colour. A price of 0 is free and skips the remote lookup;
 * any other price is registered and read under the cosmetic_water group, keyed by the id without
 * hyphens.
 */
using System;
using UnityEngine;
using Five;

namespace Water
{
    [Serializable]
    public class CosmeticWater : CosmeticItem
    {
        public Color color;

        public override void SetupRemoteVars()
        {
            if (price == 0) return;
            RemoteVars.Add("cosmetic_water", id.Replace("-", string.Empty), price);
        }

        public override int GetPrice()
        {
            if (price == 0) return 0;
            return RemoteVars.Get<int>("cosmetic_water", id.Replace("-", string.Empty));
        }
    }
}

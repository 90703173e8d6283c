/*
 * Base for serialized cosmetics, holding an id and a price; the base GetPrice returns 0 and
 * subclasses override it.
 */
using System;
using UnityEngine;

namespace Water
{
    [Serializable]
    public class CosmeticItem
    {
        public string id;
        public int price;

        public virtual void SetupRemoteVars()
        {
        }

        public virtual int GetPrice()
        {
            return 0;
        }
    }
}

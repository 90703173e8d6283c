/*
 * Keeps the fixed catalogue of waters, glasses and pencils, and per type which items are owned and
 * which one is used, as PlayerPrefs keys built from the type's name and the item's id. Every
 * lookup goes from type to list to the item with that id. An item counts as owned when its price
 * reads 0 or its stored owned flag is 1. With nothing stored, the first entry of each list is the
 * one in use.
 */
using System.Linq;
using UnityEngine;

namespace Water
{
	/// <summary>
	/// The catalogue, and what is owned and used of it, saved in PlayerPrefs; free items are owned.
	/// </summary>
	public static class Cosmetics
	{
		public enum Type
		{
			Water,
			Glass,
			Pencil
		}

		public static readonly CosmeticWater[] allWaters =
		{
			new CosmeticWater { id = "water-blue", price = 0, color = new Color(0.2f, 0.6f, 1f) },
			new CosmeticWater { id = "water-green", price = 100, color = new Color(0.3f, 0.9f, 0.4f) },
			new CosmeticWater { id = "water-pink", price = 250, color = new Color(1f, 0.4f, 0.7f) }
		};

		public static readonly CosmeticGlass[] allGlasses =
		{
			new CosmeticGlass { id = "glass-classic", price = 0, resourcesName = "classic", color = new Color(1f, 1f, 1f), faceSad = "sad", faceHappy = "happy", faceExcited = "excited" },
			new CosmeticGlass { id = "glass-mug", price = 200, resourcesName = "mug", color = new Color(0.9f, 0.8f, 0.6f), faceSad = "sad", faceHappy = "happy", faceExcited = "excited" },
			new CosmeticGlass { id = "glass-tall", price = 400, resourcesName = "tall", color = new Color(0.7f, 0.9f, 1f), faceSad = "sad", faceHappy = "grin", faceExcited = "excited" }
		};

		public static readonly CosmeticPencil[] allPencils =
		{
			new CosmeticPencil { id = "pencil-graphite", price = 0, resourcesName = "graphite", inkColor = new Color(0.2f, 0.2f, 0.2f) },
			new CosmeticPencil { id = "pencil-crayon", price = 150, resourcesName = "crayon", inkColor = new Color(0.9f, 0.2f, 0.2f) },
			new CosmeticPencil { id = "pencil-marker", price = 300, resourcesName = "marker", inkColor = new Color(0.2f, 0.3f, 0.9f) }
		};

		// Prices are read from remote settings, so every item registers its default before any is read.
		static Cosmetics()
		{
			foreach (CosmeticItem item in allWaters.Concat<CosmeticItem>(allGlasses).Concat(allPencils))
			{
				item.SetupRemoteVars();
			}
		}

		static CosmeticItem[] GetItems(Type type)
		{
			switch (type)
			{
				case Type.Water:
					return allWaters;
				case Type.Glass:
					return allGlasses;
				// Any type that is not Water or Glass gets the pencils.
				default:
					return allPencils;
			}
		}

		static CosmeticItem GetItem(Type type, string id)
		{
			// First throws when the list has no item with that id, for example a used id written
			// by hand into the saved prefs that is not in the catalogue.
			return GetItems(type).First(item => item.id == id);
		}

		public static bool HasItem(Type type, string id)
		{
			// The enum prints as its name, so the mug's flag is cosmetic_owned_Glass_glass-mug,
			// and only the stored value 1 counts.
			return GetItem(type, id).GetPrice() == 0 || PlayerPrefs.GetInt("cosmetic_owned_" + type + "_" + id) == 1;
		}

		public static void UnlockItem(Type type, string id)
		{
			PlayerPrefs.SetInt("cosmetic_owned_" + type + "_" + id, 1);
		}

		public static void UseItem(Type type, string id)
		{
			// One id is kept per type, so using an item replaces the previous one, and ownership
			// is not checked here.
			PlayerPrefs.SetString("cosmetic_used_" + type, id);
		}

		public static CosmeticWater GetUsedWater()
		{
			return (CosmeticWater)GetUsed(Type.Water);
		}

		public static CosmeticGlass GetUsedGlass()
		{
			return (CosmeticGlass)GetUsed(Type.Glass);
		}

		public static CosmeticPencil GetUsedPencil()
		{
			return (CosmeticPencil)GetUsed(Type.Pencil);
		}

		// The catalogue's own entry, so callers may compare by reference; the first until another is used.
		static CosmeticItem GetUsed(Type type)
		{
			return GetItem(type, PlayerPrefs.GetString("cosmetic_used_" + type, GetItems(type)[0].id));
		}
	}
}

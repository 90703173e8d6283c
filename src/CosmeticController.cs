/*
 * Builds the cosmetics shop from the water, glass and pencil lists in Cosmetics, with one tile per
 * item placed under its panel. Each tile starts as locked, unlocked or equipped. Its click
 * listener equips an owned item, buys and equips an item the player can afford, or opens the coin
 * shop. After any click ResetStates recomputes every tile, because equipping one item changes the
 * state of the item that was equipped before it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;
using UnityEngine.SceneManagement;
using Five;
using Hcg;

namespace Water
{
    public class CosmeticController : MonoBehaviour
    {
        /// <summary>
        /// Tile display state: Locked means not owned, Unlocked means owned but not in use, and
        /// Equipped means the item in use for its type.
        /// </summary>
        public enum State
        {
            Locked,
            Unlocked,
            Equipped
        };

        /// <summary>
        /// Tile lists kept so ResetStates can refresh every tile after a click.
        /// </summary>
        List<CosmeticWaterItem> waterItems;
        List<CosmeticGlassItem> glassItems;
        List<CosmeticPencilItem> pencilItems;

        public RectTransform panelWater;
        public GameObject waterPrefab;
        public RectTransform panelGlass;
        public GameObject glassPrefab;
        public RectTransform panelPencil;
        public GameObject pencilPrefab;

        public AudioClip soundUnlock;

        private void Start()
        {
            PanelFade.Hide();

            waterItems = new List<CosmeticWaterItem>();
            glassItems = new List<CosmeticGlassItem>();
            pencilItems = new List<CosmeticPencilItem>();

            for (int i = 0; i < Cosmetics.allWaters.Length; i++)
            {
                // This variable is declared inside the loop body, so each click listener captures
                // its own item and not the last one in the loop.
                CosmeticWater water = Cosmetics.allWaters[i];
                CosmeticWaterItem waterItem = Instantiate(waterPrefab, panelWater).GetComponent<CosmeticWaterItem>();

                State state = State.Locked;
                // An owned item is Equipped only if it is the water in use; otherwise it is
                // Unlocked.
                if (Cosmetics.HasItem(Cosmetics.Type.Water, water.id))
                {
                    if (Cosmetics.GetUsedWater() == water)
                    {
                        state = State.Equipped;
                    }
                    else
                    {
                        state = State.Unlocked;
                    }
                }

                waterItem.Init(water.id, water.GetPrice(), water.color, state);

                waterItem.gameObject.SetActive(true);
                waterItem.onClick.AddListener(delegate
                {
                    if (Cosmetics.HasItem(Cosmetics.Type.Water, water.id))
                    {
                        Cosmetics.UseItem(Cosmetics.Type.Water, water.id);
                    }
                    else if (Singleton<AppController>.Instance.Coins >= water.GetPrice())
                    {
                        // Coins are taken before the item is unlocked and equipped, with a reason
                        // tag for the coin change.
                        Singleton<AppController>.Instance.AddCoins(-water.GetPrice(), "cosmetic_water");
                        Cosmetics.UnlockItem(Cosmetics.Type.Water, water.id);
                        Cosmetics.UseItem(Cosmetics.Type.Water, water.id);

                        Singleton<AudioManager>.Instance.Play(soundUnlock);

                        LogUnlockItem(water.id, Cosmetics.Type.Water, water.GetPrice());
                    }
                    else
                    {
                        // With too few coins nothing is bought and the shop opens; ResetStates
                        // still runs below.
                        Singleton<AppController>.Instance.OpenShop();
                    }

                    ResetStates();
                });

                waterItems.Add(waterItem);
            }

            for (int i = 0; i < Cosmetics.allGlasses.Length; i++)
            {
                CosmeticGlass glass = Cosmetics.allGlasses[i];
                // Both sprites come from Resources by name under fixed folders, and only the happy
                // face is shown on the tile.
                Sprite glassSprite = glass.LoadGlassSprite();
                Sprite faceIcon = glass.LoadFaceHappySprite();
                CosmeticGlassItem glassItem = Instantiate(glassPrefab, panelGlass).GetComponent<CosmeticGlassItem>();

                State state = State.Locked;
                if (Cosmetics.HasItem(Cosmetics.Type.Glass, glass.id))
                {
                    if (Cosmetics.GetUsedGlass() == glass)
                    {
                        state = State.Equipped;
                    }
                    else
                    {
                        state = State.Unlocked;
                    }
                }

                glassItem.Init(glass.id, glass.GetPrice(), glass.color, glassSprite, faceIcon, state);

                glassItem.gameObject.SetActive(true);
                glassItem.onClick.AddListener(delegate
                {
                    if (Cosmetics.HasItem(Cosmetics.Type.Glass, glass.id))
                    {
                        Cosmetics.UseItem(Cosmetics.Type.Glass, glass.id);
                    }
					else if (Singleton<AppController>.Instance.Coins >= glass.GetPrice())
					{
						Singleton<AppController>.Instance.AddCoins(-glass.GetPrice(), "cosmetic_glass");
                        Cosmetics.UnlockItem(Cosmetics.Type.Glass, glass.id);
                        Cosmetics.UseItem(Cosmetics.Type.Glass, glass.id);

                        Singleton<AudioManager>.Instance.Play(soundUnlock);

                        LogUnlockItem(glass.id, Cosmetics.Type.Glass, glass.GetPrice());
                    }
                    else
                    {
                        Singleton<AppController>.Instance.OpenShop();
                    }

                    ResetStates();
                });

                glassItems.Add(glassItem);
            }

            for (int i = 0; i < Cosmetics.allPencils.Length; i++)
            {
                CosmeticPencil pencil = Cosmetics.allPencils[i];
                Sprite pencilSprite = pencil.LoadSprite();
                CosmeticPencilItem pencilItem = Instantiate(pencilPrefab, panelPencil).GetComponent<CosmeticPencilItem>();

                State state = State.Locked;
                if (Cosmetics.HasItem(Cosmetics.Type.Pencil, pencil.id))
                {
                    // The pencil branch does the same as water and glass: equip if owned, else buy
                    // if affordable, else open the shop.
                    if (Cosmetics.GetUsedPencil() == pencil)
                    {
                        state = State.Equipped;
                    }
                    else
                    {
                        state = State.Unlocked;
                    }
                }

                pencilItem.Init(pencil.id, pencil.GetPrice(), pencilSprite, pencil.inkColor, state);

                pencilItem.gameObject.SetActive(true);
                pencilItem.onClick.AddListener(delegate
                {
                    if (Cosmetics.HasItem(Cosmetics.Type.Pencil, pencil.id))
                    {
                        Cosmetics.UseItem(Cosmetics.Type.Pencil, pencil.id);
                    }
                    else
                    {
						if (Singleton<AppController>.Instance.Coins >= pencil.GetPrice())
						{
							Singleton<AppController>.Instance.AddCoins(-pencil.GetPrice(), "cosmetic_pencil");
							Cosmetics.UnlockItem(Cosmetics.Type.Pencil, pencil.id);
							Cosmetics.UseItem(Cosmetics.Type.Pencil, pencil.id);

							Singleton<AudioManager>.Instance.Play(soundUnlock);

							LogUnlockItem(pencil.id, Cosmetics.Type.Pencil, pencil.GetPrice());
						}
						else
						{
							Singleton<AppController>.Instance.OpenShop();
						}
                    }

                    ResetStates();
                });

                pencilItems.Add(pencilItem);
            }
        }

        private void OnDestroy()
        {
            // Once the tiles are gone, sprites loaded with Resources.Load in Start have no
            // references and can be released.
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// Works out each tile's state again from the id stored on it, comparing against the id of
        /// the item in use, and passes that state to the tile.
        /// </summary>
        public void ResetStates()
        {
            for (int i = 0; i < waterItems.Count; i++)
            {
                string id = waterItems[i].id;

                State state = State.Locked;
                if (Cosmetics.HasItem(Cosmetics.Type.Water, id))
                {
                    if (Cosmetics.GetUsedWater().id == id) state = State.Equipped;
                    else state = State.Unlocked;
                }

                waterItems[i].ChangeState(state);
            }

            for (int i = 0; i < glassItems.Count; i++)
            {
                string id = glassItems[i].id;

                State state = State.Locked;
                if (Cosmetics.HasItem(Cosmetics.Type.Glass, id))
                {
                    if (Cosmetics.GetUsedGlass().id == id) state = State.Equipped;
                    else state = State.Unlocked;
                }

                glassItems[i].ChangeState(state);
            }

            for (int i = 0; i < pencilItems.Count; i++)
            {
                string id = pencilItems[i].id;

                State state = State.Locked;
                if (Cosmetics.HasItem(Cosmetics.Type.Pencil, id))
                {
                    if (Cosmetics.GetUsedPencil().id == id) state = State.Equipped;
                    else state = State.Unlocked;
                }

                pencilItems[i].ChangeState(state);
            }
        }

        public void Back()
        {
			// The Cosmetic scene is unloaded and the main scene objects are refreshed only after
			// the fade has covered the screen, so a newly equipped item shows up on return.
			PanelFade.Show(delegate
            {
                PanelFade.Hide();
                SceneManager.UnloadSceneAsync("Cosmetic");
                SceneSingleton<MainController>.Instance.UpdateObjects();
            });
		}

        public void LogUnlockItem(string id, Cosmetics.Type type, int price)
        {
            // A type outside the three cases leaves this empty string as the logged type.
            string customType = string.Empty;
            
            switch (type)
            {
                case Cosmetics.Type.Water:
                    customType = "water";
                    break;
                case Cosmetics.Type.Glass:
                    customType = "glass";
                    break;
                case Cosmetics.Type.Pencil:
                    customType = "pencil";
                    break;
            }

            Singleton<Tracker>.Instance.Log("player.unlockCosmetic", Tracker.PayloadBasic(),
                AppController.PayloadCosmetic(id.Replace("-", string.Empty), customType, price));
        }
    }
}

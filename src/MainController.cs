using UnityEngine;
using UnityEngine.UI;
using Five;

namespace Water
{
	public class MainController : SceneSingleton<MainController>
	{
		public Image glass, glassFace, water, pencil, pencilInk;

		// Public because the menus run it again when they close over the main scene.
		public void Start()
		{
			PanelFade.Hide();
			UpdateObjects();
		}

		/// <summary>
		/// Shows the equipped glass with its happy face, the water and the pencil with its ink.
		/// </summary>
		public void UpdateObjects()
		{
			CosmeticGlass usedGlass = Cosmetics.GetUsedGlass();
			glass.sprite = usedGlass.LoadGlassSprite();
			glass.color = usedGlass.color;
			glassFace.sprite = usedGlass.LoadFaceHappySprite();

			water.color = Cosmetics.GetUsedWater().color;

			CosmeticPencil usedPencil = Cosmetics.GetUsedPencil();
			pencil.sprite = usedPencil.LoadSprite();
			pencilInk.color = usedPencil.inkColor;
		}
	}
}

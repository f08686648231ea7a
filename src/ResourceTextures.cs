/*
 * Keeps one loaded texture per Assets value in an array indexed by that value, loading each file
 * from a Textures folder through a ContentManager. LoadBoot loads the three boot images and
 * LoadSplash the rest, so once both have run every slot except None is filled. GetTexture reads a
 * slot and Release empties it. FindAssetName maps a file name back to its slot index.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SelteRa
{
	public class ResourceTextures
	{
		public const int SavingIconSize = 57;
		public const int ArrowLRWidth = 96;
		public const int ArrowLRHeight = 98;
		public const int ArrowUDWidth = 96;
		public const int ArrowUDHeight = 98;
		public const int AwardsSmallWidth = 48;
		public const int AwardsSmallHeight = 40;
		public const int BonusWidth = 28;
		public const int BonusHeight = 36;
		public const int StatsWidth = 30;
		public const int PressStartWidth = 356;
		public const int NamesLockedWidth = 198;
		public const int NamesReadyWidth = 310;
		public const int NamesGoWidth = 180;
		public const int NamesWellDoneWidth = 263;
		public const int CountWidth = 78;
		public const int CountHeight = 90;
		public const int CrosshairWidth = 64;
		public const int CrosshairHeight = 64;

		//variables
		private ResourceTexture[]	textures;

		/// <summary>
		/// Exposes the array itself, so callers can read or overwrite slots directly. They see null
		/// for assets not loaded or released.
		/// </summary>
		public ResourceTexture[] Textures
		{
			get { return textures; }
		}

		//enums
		public enum Assets
		{
			/// <summary>
			/// Slot 0 is never loaded, and FindAssetName starts its search at 1.
			/// </summary>
			None,

			//boot assets
			Splash,
			White,
			Toon,

			//main assets
			//fonts
			FontTitle,
			FontStatus,
			FontMain,
			FontMainOutline,
			FontMainSmall,
			FontMainSmallOutline,
			FontMainSmallBlack,
			FontTime,
			FontTimeOutline,
			FontButtons,
			PressStart,

			//stick controls
			Controller,
			ControllerLeftLR,
			ControllerLeftUD,
			ControllerLeftU,
			ControllerRightLR,
			ControllerRightUD,
			ControllerRightU,
			ControllerTriggers,

			Direction,
			DirectionAlpha,

			Bar,
			BarOutline,

			//surround
			TitleLeft,
			TitleMiddle,
			TitleRight,
			StatusLeft,
			StatusMiddleUp,
			StatusMiddleDown,
			StatusRight,
			SurroundTopLeft,
			SurroundTopRight,
			SurroundBottomLeft,
			SurroundBottomRight,
			SurroundThickBottomLeft,
			SurroundThickBottomRight,
			SurroundLeft,
			SurroundRight,
			SurroundTop,
			SurroundBottom,
			SurroundThickBottom,
			SurroundGradient,
			SurroundGrey,
			TipTopLeft,
			TipTopRight,
			TipBottomLeft,
			TipBottomRight,
			TipLeft,
			TipRight,
			TipTop,
			TipBottom,
			DialogHoriz,
			DialogVertLeft,
			DialogVertRight,
			GradientTop,
			GradientBottom,
			/// <summary>
			/// Enum values are consecutive, so Gradient1 to Gradient8 fill eight adjacent slots and
			/// Gradient8 equals Gradient1 + 7. The same holds for the other numbered groups.
			/// </summary>
			Gradient1,
			Gradient2,
			Gradient3,
			Gradient4,
			Gradient5,
			Gradient6,
			Gradient7,
			Gradient8,
			HighlightLeft,
			HighlightMiddle,
			HighlightRight,
			ArrowLeft,
			ArrowRight,
			ArrowUp,
			ArrowDown,

			StatsBackground,
			StatsRed,
			StatsGreen,
			StatsBlue,

			AwardsSmall,
			Bonus,

			//names
			NamesGo,
			NamesHeli1,
			NamesHeli2,
			NamesHeli3,
			NamesHeli4,
			NamesHeli5,
			NamesLocked,
			NamesReady1,
			NamesReady2,
			NamesReady3,
			NamesRoom1,
			NamesRoom2,
			NamesRoom3,
			NamesRoom4,
			NamesRoom5,
			NamesWellDone,

			//hud
			HUDStar,
			HUDHoop,
			HUDTarget,
			HUDTouchPad,
			HUDHoverPad,

			//countdown
			Count0,
			/// <summary>
			/// Count0 to Count3 lie in adjacent slots in numeric order.
			/// </summary>
			Count1,
			Count2,
			Count3,

			//misc
			Crosshair,
			ExitLeft,
			/// <summary>
			/// NumAssets, after this entry, must stay last because its value sizes the texture
			/// array. New assets go before it.
			/// </summary>
			ExitRight,

			//amount of assets
			NumAssets
		}

		//de/constructor
		public ResourceTextures()
		{
			//init memory
			textures				= new ResourceTexture[(int)Assets.NumAssets];
		}

		//methods
		public int FindAssetName(string assetName)
		{
			// Slots whose asset has not been loaded yet or has been released are skipped.
			for(int n=1; n<textures.Length; n++)
			{
				// Two-argument String.Compare is case-sensitive and culture-aware, and the first
				// matching slot wins. Names are compared without the Textures/ prefix that Load
				// adds.
				if(textures[n]!=null && String.Compare(textures[n].AssetName, assetName)==0)
				{
					return n;
				}
			}

			// Returns -1 when no loaded slot has that name, including after its Release.
			return -1;
		}

		public Texture2D GetTexture(Assets asset)
		{
			// An unloaded or released slot is null, so reading it throws NullReferenceException. A
			// value outside the enum range throws IndexOutOfRangeException.
			return textures[(int)asset].Texture;
		}

		public void Load(ContentManager Content, Assets asset, string assetName)
		{
			// Replaces whatever the slot held. ContentManager.Load caches by name, so loading the
			// same file twice through one manager returns the same Texture2D.
			textures[(int)asset]			= new ResourceTexture();
			textures[(int)asset].Texture	= Content.Load<Texture2D>("Textures/"+assetName);
			textures[(int)asset].AssetName	= assetName;
		}

		public void Release(Assets asset)
		{
			// Only clears the slot. The texture stays owned by the ContentManager that loaded it
			// and is freed when that manager unloads.
			textures[(int)asset]			= null;
		}

		//loading and release methods
		public void LoadBoot(ContentManager Content)
		{
			// Splash is the image GameSplash.Draw passes to DrawSprite.
			Load(Content, Assets.Splash, "splash");
			Load(Content, Assets.White, "white");
			// Toon is filled from a file named toongamma, the only slot whose file name is not its
			// lowercase enum name. FindAssetName must be given that file name to find it.
			Load(Content, Assets.Toon, "toongamma");
		}

		/// <summary>
		/// Fills every slot after the boot three, FontTitle through ExitRight, so after LoadBoot
		/// and this method GetTexture works for every asset but None.
		/// </summary>
		public void LoadSplash(ContentManager Content)
		{
			//fonts
			Load(Content, Assets.FontTitle, "fonttitle");
			// Each call overwrites its slot, so running this loader twice replaces the entries
			// with new ResourceTexture objects.
			Load(Content, Assets.FontStatus, "fontstatus");
			Load(Content, Assets.FontMain, "fontmain");
			Load(Content, Assets.FontMainOutline, "fontmainoutline");
			Load(Content, Assets.FontMainSmall, "fontmainsmall");
			Load(Content, Assets.FontMainSmallOutline, "fontmainsmalloutline");
			Load(Content, Assets.FontMainSmallBlack, "fontmainsmallblack");
			Load(Content, Assets.FontTime, "fonttime");
			Load(Content, Assets.FontTimeOutline, "fonttimeoutline");
			Load(Content, Assets.FontButtons, "fontbuttons");
			Load(Content, Assets.PressStart, "pressstart");

			//stick controls
			Load(Content, Assets.Controller, "controller");
			Load(Content, Assets.ControllerLeftLR, "controllerleftlr");
			Load(Content, Assets.ControllerLeftUD, "controllerleftud");
			Load(Content, Assets.ControllerLeftU, "controllerleftu");
			Load(Content, Assets.ControllerRightLR, "controllerrightlr");
			Load(Content, Assets.ControllerRightUD, "controllerrightud");
			Load(Content, Assets.ControllerRightU, "controllerrightu");
			Load(Content, Assets.ControllerTriggers, "controllertriggers");

			Load(Content, Assets.Direction, "direction");
			Load(Content, Assets.DirectionAlpha, "directionalpha");

			Load(Content, Assets.Bar, "bar");
			Load(Content, Assets.BarOutline, "baroutline");

			//surround
			Load(Content, Assets.TitleLeft, "titleleft");
			Load(Content, Assets.TitleMiddle, "titlemiddle");
			Load(Content, Assets.TitleRight, "titleright");
			Load(Content, Assets.StatusLeft, "statusleft");
			Load(Content, Assets.StatusMiddleUp, "statusmiddleup");
			Load(Content, Assets.StatusMiddleDown, "statusmiddledown");
			Load(Content, Assets.StatusRight, "statusright");
			Load(Content, Assets.SurroundTopLeft, "surroundtopleft");
			Load(Content, Assets.SurroundTopRight, "surroundtopright");
			Load(Content, Assets.SurroundBottomLeft, "surroundbottomleft");
			Load(Content, Assets.SurroundBottomRight, "surroundbottomright");
			Load(Content, Assets.SurroundThickBottomLeft, "surroundthickbottomleft");
			Load(Content, Assets.SurroundThickBottomRight, "surroundthickbottomright");
			Load(Content, Assets.SurroundLeft, "surroundleft");
			Load(Content, Assets.SurroundRight, "surroundright");
			Load(Content, Assets.SurroundTop, "surroundtop");
			Load(Content, Assets.SurroundBottom, "surroundbottom");
			Load(Content, Assets.SurroundThickBottom, "surroundthickbottom");
			Load(Content, Assets.SurroundGradient, "surroundgradient");
			Load(Content, Assets.SurroundGrey, "surroundgrey");
			Load(Content, Assets.TipTopLeft, "tiptopleft");
			Load(Content, Assets.TipTopRight, "tiptopright");
			Load(Content, Assets.TipBottomLeft, "tipbottomleft");
			Load(Content, Assets.TipBottomRight, "tipbottomright");
			Load(Content, Assets.TipLeft, "tipleft");
			Load(Content, Assets.TipRight, "tipright");
			Load(Content, Assets.TipTop, "tiptop");
			Load(Content, Assets.TipBottom, "tipbottom");
			Load(Content, Assets.DialogHoriz, "dialoghoriz");
			Load(Content, Assets.DialogVertLeft, "dialogvertleft");
			Load(Content, Assets.DialogVertRight, "dialogvertright");
			Load(Content, Assets.GradientTop, "gradienttop");
			Load(Content, Assets.GradientBottom, "gradientbottom");
			Load(Content, Assets.Gradient1, "gradient1");
			Load(Content, Assets.Gradient2, "gradient2");
			Load(Content, Assets.Gradient3, "gradient3");
			Load(Content, Assets.Gradient4, "gradient4");
			Load(Content, Assets.Gradient5, "gradient5");
			Load(Content, Assets.Gradient6, "gradient6");
			Load(Content, Assets.Gradient7, "gradient7");
			Load(Content, Assets.Gradient8, "gradient8");
			Load(Content, Assets.HighlightLeft, "highlightleft");
			Load(Content, Assets.HighlightMiddle, "highlightmiddle");
			Load(Content, Assets.HighlightRight, "highlightright");
			Load(Content, Assets.ArrowLeft, "arrowleft");
			Load(Content, Assets.ArrowRight, "arrowright");
			Load(Content, Assets.ArrowUp, "arrowup");
			Load(Content, Assets.ArrowDown, "arrowdown");

			Load(Content, Assets.StatsBackground, "statsbackground");
			Load(Content, Assets.StatsRed, "statsred");
			Load(Content, Assets.StatsGreen, "statsgreen");
			Load(Content, Assets.StatsBlue, "statsblue");

			Load(Content, Assets.AwardsSmall, "awardssmall");
			Load(Content, Assets.Bonus, "bonus");

			//names
			Load(Content, Assets.NamesGo, "namesgo");
			Load(Content, Assets.NamesHeli1, "namesheli1");
			Load(Content, Assets.NamesHeli2, "namesheli2");
			Load(Content, Assets.NamesHeli3, "namesheli3");
			Load(Content, Assets.NamesHeli4, "namesheli4");
			Load(Content, Assets.NamesHeli5, "namesheli5");
			Load(Content, Assets.NamesLocked, "nameslocked");
			Load(Content, Assets.NamesReady1, "namesready1");
			Load(Content, Assets.NamesReady2, "namesready2");
			Load(Content, Assets.NamesReady3, "namesready3");
			Load(Content, Assets.NamesRoom1, "namesroom1");
			Load(Content, Assets.NamesRoom2, "namesroom2");
			Load(Content, Assets.NamesRoom3, "namesroom3");
			Load(Content, Assets.NamesRoom4, "namesroom4");
			Load(Content, Assets.NamesRoom5, "namesroom5");
			Load(Content, Assets.NamesWellDone, "nameswelldone");

			//HUD
			Load(Content, Assets.HUDStar, "hudstar");
			Load(Content, Assets.HUDHoop, "hudhoop");
			Load(Content, Assets.HUDTarget, "hudtarget");
			Load(Content, Assets.HUDTouchPad, "hudtouchpad");
			Load(Content, Assets.HUDHoverPad, "hudhoverpad");

			//countdown
			Load(Content, Assets.Count0, "count0");
			Load(Content, Assets.Count1, "count1");
			Load(Content, Assets.Count2, "count2");
			Load(Content, Assets.Count3, "count3");

			//misc
			Load(Content, Assets.Crosshair, "crosshair");
			Load(Content, Assets.ExitLeft, "exitleft");
			Load(Content, Assets.ExitRight, "exitright");
		}
	}
}//namespace

// The host's prefabs for the collection screen (J10): Screen/ScreenAchievement with its pages, cells and info views, and SkillInfoView.
using System;
using Achievement;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// Both screen paths share one builder and differ only in the view type added to the root,
		/// so the two screens have the same children and wiring.
		/// </summary>
		static partial void RegisterCollectionPrefabs()
		{
			Engine.RegisterPrefab("Prefabs/Screen/ScreenAchievement", () => ScreenAchievement(typeof(AchievementView)));
			// What SkillInfoView's achievement button opens: the same screen, closed without resuming main.
			Engine.RegisterPrefab("Prefabs/Screen/ScreenAchievementFromResult", () => ScreenAchievement(typeof(AchievementViewFromResult)));
			// ScreenAchievement reads this prefab through Resources.Load, so it has to be
			// registered before either achievement screen is built.
			Engine.RegisterPrefab("Prefabs/SkillInfoView", SkillInfoViewPrefab);
		}

		/// <summary>A Canvas root with the view, the scores, the back button and the two pages (item page on top).</summary>
		static GameObject ScreenAchievement(Type viewType)
		{
			GameObject root = Canvas("ScreenAchievement");
			GameObject tabs = Kit.Obj("TabView", root, typeof(RectTransform), typeof(TabView));
			// The skill page's info view is loaded by path from the registry, while the item
			// page's info view is built directly on each call.
			SkillPageView skills = Kit.Obj("SkillPageView", tabs, typeof(RectTransform), typeof(SkillPageView)).GetComponent<SkillPageView>()
				.Set("skillCellPrefab", SkillCellPrefab().GetComponent<SkillCell>())
				.Set("skillInfoViewPrefab", Resources.Load<GameObject>("Prefabs/SkillInfoView").GetComponent<SkillInfoView>());
			// This page is created after the skill page, which makes it the later sibling under
			// TabView; that is what puts the item page on top.
			ItemPageView items = Kit.Obj("ItemPageView", tabs, typeof(RectTransform), typeof(ItemPageView)).GetComponent<ItemPageView>()
				.Set("itemCellPrefab", ItemCellPrefab().GetComponent<ItemCell>())
				.Set("itemInfoViewPrefab", ItemInfoViewPrefab().GetComponent<ItemInfoView>());
			// Each page's tab button sits on that page and brings it to the front.
			Pages(skills, "Skill");
			Pages(items, "Item");
			// TabView is given both pages only after Pages has set each one's buttons and grid.
			tabs.GetComponent<TabView>().Set("skillPageView", skills).Set("itemPageView", items);
			((AchievementView)root.AddComponent(viewType))
				.Set("tabView", tabs.GetComponent<TabView>())
				.Set("backButton", Kit.Button("CollectionBackButton", root.transform))
				.Set("highScoreText", Kit.Text("HighScoreText", root.transform))
				.Set("totalScoreText", Kit.Text("TotalScoreText", root.transform));
			return root;
		}

		/// <summary>
		/// Fields are set by name through Kit.Set, so every page type passed here must declare
		/// tabButton, nextButton, prevButton and grid, or Kit.Field throws MissingFieldException.
		/// The prefix keeps the child names of the two pages apart.
		/// </summary>
		static void Pages(Component page, string prefix)
		{
			page.Set("tabButton", Kit.Button(prefix + "Tab", page.transform))
				.Set("nextButton", PageButton(prefix + "NextButton", page.transform))
				.Set("prevButton", PageButton(prefix + "PrevButton", page.transform))
				.Set("grid", Kit.Obj(prefix + "Grid", page.transform, typeof(RectTransform), typeof(GridView)).GetComponent<GridView>());
		}

		static PageButton PageButton(string name, Transform parent)
		{
			Button button = Kit.Button(name, parent);
			// The button is made with no target, so it has no persistent OnClick listener; the
			// PageButton component gets a reference to it instead.
			return button.gameObject.AddComponent<PageButton>().Set("button", button);
		}

		/// <summary>A cell that pops in (CellAnimator) and press-scales (ButtonAnimatior): Image and Button on its root.</summary>
		static GameObject Cell(string name, Type cellType)
		{
			// The cell has no parent, so it is a free-standing template that the pages copy. Image
			// and Button sit on the same root object.
			GameObject cell = Kit.Obj(name, (Transform)null, typeof(RectTransform), typeof(Image), typeof(Button), typeof(ButtonAnimatior), typeof(CellAnimator));
			// Setting targetGraphic makes the button's state transitions act on the cell's own
			// Image.
			cell.GetComponent<Button>().targetGraphic = cell.GetComponent<Image>();
			// AddComponent returns a plain Component, but Set looks up fields on the runtime type,
			// so the fields of ItemCell or SkillCell are still found.
			cell.AddComponent(cellType).Set("button", cell.GetComponent<Button>());
			return cell;
		}

		/// <summary>Frame (imageBG, on the root) with the item's picture in front.</summary>
		static GameObject ItemCellPrefab()
		{
			GameObject cell = Cell("ItemCell", typeof(ItemCell));
			// imageBG is the same root Image that the button uses as its target graphic.
			cell.GetComponent<ItemCell>().Set("imageBG", cell.GetComponent<Image>())
				.Set("image", Kit.Obj("ItemImage", cell, typeof(RectTransform), typeof(Image)).GetComponent<Image>());
			return cell;
		}

		static GameObject SkillCellPrefab()
		{
			GameObject cell = Cell("SkillCell", typeof(SkillCell));
			cell.GetComponent<SkillCell>().Set("image", cell.GetComponent<Image>());
			return cell;
		}

		static GameObject ItemInfoViewPrefab()
		{
			GameObject root = Kit.Obj("ItemInfoView", (Transform)null, typeof(RectTransform));
			// Fill runs after the named Sets. It skips those fields because they are already set,
			// and it gives any other serialized GameObject or Component field a child object named
			// after that field.
			root.AddComponent<ItemInfoView>()
				.Set("backButton", Kit.Button("ItemBackButton", root.transform))
				.Set("TwitterOpenButton", Kit.Button("ItemTwitterButton", root.transform))
				.Set("LineOpenButton", Kit.Button("ItemLineButton", root.transform))
				.Set("TumblrOpenButton", Kit.Button("ItemTumblrButton", root.transform))
				.Set("moreOpenButton", Kit.Button("ItemMoreButton", root.transform))
				.Set("nameText", Kit.Text("ItemName", root.transform))
				.Set("descriptionText", Kit.Text("ItemText", root.transform))
				.Fill();
			return root;
		}

		/// <summary>The skill's page (collection and result): pictures, name, text, charge % and score as digits, and its buttons.</summary>
		internal static GameObject SkillInfoViewPrefab()
		{
			GameObject root = Kit.Obj("SkillInfoView", (Transform)null, typeof(RectTransform));
			// One set of ten digit prefabs serves both number views in this prefab.
			GameObject[] digits = Kit.Digits();
			// Percentage is capped at 100 and Score at 999999999, which is nine digits. The
			// explicit Sets come first, so Fill only creates children for fields still left empty.
			root.AddComponent<SkillInfoView>()
				.Set("nameText", Kit.Text("SkillName", root.transform))
				.Set("descriptionText", Kit.Text("SkillText", root.transform))
				.Set("percentageText", Kit.Number("Percentage", root.transform, 100, digits))
				.Set("scoreText", Kit.Number("Score", root.transform, 999999999, digits))
				.Set("catalogButton", Kit.Button("SkillCatalogButton", root.transform))
				.Set("backButton", Kit.Button("SkillBackButton", root.transform))
				.Set("achievementButton", Kit.Button("SkillAchievementButton", root.transform))
				.Set("URLOpenButton", Kit.Button("SkillVideoButton", root.transform))
				.Set("twitterOpenButton", Kit.Button("SkillTwitterButton", root.transform))
				.Set("lineOpenButton", Kit.Button("SkillLineButton", root.transform))
				.Set("tumblrOpenButton", Kit.Button("SkillTumblrButton", root.transform))
				.Set("moreOpenButton", Kit.Button("SkillMoreButton", root.transform))
				.Fill();
			return root;
		}
	}
}

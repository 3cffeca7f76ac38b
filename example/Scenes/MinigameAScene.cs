// The scenes of the tracing minigames with bonuses (controller A): Minigame1, 5, 6, 7 and 8. The symbols board with
// its buttons and GUI, the writing board with its writing handler and GUI (bonus bank on a world-space canvas, as
// bonuses fly to it in world units), the symbols, the bonus factory, the help, medal and thank-you screens.
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Gui.MinigamesGui;
using Assets.Scripts.Minigames.Levels;
using Assets.Scripts.Minigames.MinigamesController;
using Assets.Scripts.Minigames.SymbolBonus;
using Assets.Scripts.Minigames.SymbolsBoard;
using Assets.Scripts.Minigames.SymbolsBoard.SymbolButton;
using Assets.Scripts.Minigames.WritingBoard;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds the controller A scene for one minigame id. The controller is created first and given
    /// to both GUIs, and its own fields are filled last, once every object exists.
    /// </summary>
    public static class MinigameAScene
    {
        /// <summary>
        /// These eight colours tint the symbol buttons. The butterflies take indices 0 and 5 for
        /// bodies and 1, 2, 4 and 7 for wings.
        /// </summary>
        private static readonly Color[] Palette =
        {
            new Color(1f, 0.3f, 0.3f), new Color(1f, 0.6f, 0.2f), new Color(1f, 0.9f, 0.2f), new Color(0.4f, 0.8f, 0.3f),
            new Color(0.2f, 0.7f, 0.9f), new Color(0.3f, 0.4f, 1f), new Color(0.7f, 0.4f, 0.9f), new Color(1f, 0.5f, 0.8f)
        };

        public static void Build(int minigameId)
        {
            Kit.Camera();
            MinigameAController controller = Kit.Add<MinigameAController>("Controller");

            SymbolsManager symbols = Kit.Add<SymbolsManager>("Symbols");
            // The symbol prefabs depend on the minigame id.
            symbols.Set("_symbolPrefabs", TracingSymbols.Prefabs(minigameId));

            // Each list holds a single prefab, built by the factory passed to Player.Asset.
            Kit.Add<BonusFactory>("BonusFactory")
                .Set("_bonusPrefabs", new List<GameObject> { Player.Asset(() => BonusPrefab<Bonus>("Bonus")) })
                .Set("_flyingBonusPrefabs", new List<GameObject> { Player.Asset(() => BonusPrefab<FlyingBonus>("FlyingBonus")) });

            SymbolsBoardA board = SymbolsBoard(minigameId, Kit.BoardGui<SymbolsBoardGui>(controller));

            // 1334 by 1000 canvas units at a scale of 0.01 come to 13.34 by 10 world units.
            Transform writingCanvas = WorldCanvas("WritingBoardGui");
            WritingBoardGuiA writingGui = writingCanvas.gameObject.AddComponent<WritingBoardGuiA>();
            writingGui.Set("_minigameController", controller).Set("_bonusBank", Bank(writingCanvas));
            Kit.WritingButtons(writingGui, "Restart", (-580f, 420f), (-580f, 330f), (-400f, -420f), (0f, -420f), (400f, -420f));
            Kit.Button("Help", writingCanvas, -580f, 240f, writingGui.ShowHelp).transform.SetSiblingIndex(3); // under Back

            WritingBoardA writingBoard = Kit.Add<WritingBoardA>("WritingBoard");
            // The writing handler is made a child of the writing board.
            writingBoard.Set("_gui", writingGui).Set("_writingHandler", Handler(writingBoard.transform));

            // The help and medal screens are separate canvases, both given 10.
            Transform help = Kit.Canvas("HelpScreen", 10);
            HelpScreen helpScreen = help.gameObject.AddComponent<HelpScreen>();
            Kit.Ui<Image>("HelpPicture", help, 512f, 420f, 600f, 400f).sprite = Kit.Sprite("help_picture");
            Kit.Button("HelpContinue", help, 512f, 150f, helpScreen.ContinueClick);

            Transform medal = Kit.Canvas("MedalScreen", 10);
            MedalScreen medalScreen = medal.gameObject.AddComponent<MedalScreen>();
            // The medal sprites are in the order bronze, silver, gold, at indices 0 to 2.
            medalScreen.Set("_medalImage", Kit.Ui<Image>("Medal", medal, 512f, 420f, 300f, 300f))
                .Set("_medalSprites", new List<Sprite> { Kit.Sprite("medal_bronze"), Kit.Sprite("medal_silver"), Kit.Sprite("medal_gold") });
            Kit.Button("MedalContinue", medal, 512f, 150f, medalScreen.ContinueClick);

            ThankYouScreen thanks = Kit.Add<ThankYouScreen>("ThankYouScreen");
            Kit.Renderer("Thanks", thanks.transform, "thank_you", 6f, 3f);
            // The object named Butterfly starts at -4, -3. It is given a CandyPosition of 3, 2.
            ThankCandyPosition candy = Kit.Add<ThankCandyPosition>("Butterfly", thanks.transform);
            candy.transform.position = new Vector3(-4f, -3f, 0f);
            candy.CandyPosition = new Vector3(3f, 2f, 0f);
            // The butterfly view is a child of the candy object, and the thank-you screen holds
            // the candy component itself.
            Butterfly(candy.transform);
            thanks.Set("_butterfly", candy);

            // The controller is wired last because it needs every object built above.
            controller.Set("_minigameId", minigameId).Set("_symbolsManager", symbols).Set("_baseSymbolsBoard", board)
                .Set("_baseWritingBoard", writingBoard).Set("_medalScreen", medalScreen).Set("_tyScreen", thanks)
                .Set("_helpScreen", helpScreen);
        }

        /// <summary>The writing handler of a writing board, with its stroke dots and hint marker.</summary>
        internal static WritingHandler Handler(Transform board)
        {
            // The hint marker is a child of the handler and starts hidden. Stroke dots use a 0.2
            // by 0.2 sprite.
            WritingHandler handler = Kit.Add<WritingHandler>("Writing", board);
            GameObject hint = Kit.Renderer("Hint", handler.transform, "hint_marker", 0.4f, 0.4f).gameObject;
            hint.SetActive(false);
            return handler.Set("_dotSprite", Kit.Sprite("stroke_dot", 0.2f, 0.2f)).Set("_hintMarker", hint);
        }

        private static SymbolsBoardA SymbolsBoard(int minigameId, SymbolsBoardGui gui)
        {
            SymbolsBoardA board = Kit.Add<SymbolsBoardA>("SymbolsBoard");
            // The colours manager is a plain object, not a component, and gets one item per
            // palette colour, eight in all.
            var colors = new SymbolButtonColorsManager();
            IList items = Kit.List(typeof(SymbolButtonColorsManager), "ItemData");
            foreach (Color color in Palette)
            {
                items.Add(Kit.Item(items, "_color", color));
            }
            colors.Set("_items", items);
            List<string> ids = TracingSymbols.Ids(minigameId);
            // The buttons go in two rows, and columns is the count rounded up by half. Ten ids
            // give five columns; nine give a top row of five and a bottom row of four.
            int columns = (ids.Count + 1) / 2;
            for (int i = 0; i < ids.Count; i++)
            {
                // The spacing is the smaller of 2.4 and 12 / columns: 2.4 for five columns, 2 for
                // six. With five columns, i = 0 lands at (0 - 2) * 2.4 = -4.8. An empty id list
                // never enters this loop, so the division never runs.
                float x = (i % columns - (columns - 1) / 2f) * Mathf.Min(2.4f, 12f / columns);
                // The first row sits at y 1.5 and the second at y -2.
                SymbolButton(ids[i], board.transform, new Vector3(x, i < columns ? 1.5f : -2f, 0f));
            }
            board.Set("_gui", gui).Set("_minigameId", minigameId).Set("_symbolButtonColorsManager", colors)
                .Set("_flyingBonusesRoot", Kit.Go("FlyingBonuses", board.transform).transform);
            return board;
        }

        private static void SymbolButton(string id, Transform board, Vector3 position)
        {
            GameObject go = Kit.Go("Btn" + id, board);
            go.transform.localPosition = position;
            SpriteRenderer shadow = Kit.Renderer("Shadow", go.transform, "button_shadow", 1.6f, 0.5f);
            shadow.color = new Color(0f, 0f, 0f, 0.5f);
            // Body, label and checkmark sit under Colored, while the shadow and lock stay outside
            // it. Only the body is in the tinted list.
            Transform colored = Kit.Go("Colored", go.transform).transform;
            SpriteRenderer body = Kit.Renderer("Body", colored, "button", 1.8f, 1.8f);
            Kit.Renderer("Label", colored, "label_" + id);
            GameObject done = Kit.Renderer("Done", colored, "checkmark", 0.6f, 0.6f).gameObject;
            GameObject locked = Kit.Renderer("Lock", go.transform, "lock", 0.8f, 0.8f).gameObject;
            go.AddComponent<SymbolButtonA>().Set("_symbolId", id).Set("_isLock", locked).Set("_coloredTransform", colored)
                .Set("_shadowTransform", shadow.transform).Set("_spritesToColor", new List<SpriteRenderer> { body })
                .Set("_isDoneCheckmark", done);
        }

        private static BonusBank Bank(Transform canvas)
        {
            Image image = Kit.Ui<Image>("BonusBank", canvas, 560f, 400f, 150f, 150f);
            image.sprite = Kit.Sprite("bank_empty");
            Text amount = Kit.Ui<Text>("Amount", image.transform, 0f, -100f, 150f, 50f);
            // One entry is made per Fullness value, each using the sprite named "bank_" plus the
            // value's name in lower case.
            IList sprites = Kit.List(typeof(BonusBank), "FullnessSprite");
            foreach (BonusBank.Fullness fullness in Enum.GetValues(typeof(BonusBank.Fullness)))
            {
                sprites.Add(Kit.Item(sprites, "_fullness", fullness).Set("_sprite", Kit.Sprite("bank_" + fullness.ToString().ToLower())));
            }
            // The image, the amount text and the sprite list are all handed to the same BonusBank.
            return image.gameObject.AddComponent<BonusBank>().Set("_image", image).Set("_amountTxt", amount).Set("_fullnessSprites", sprites);
        }

        /// <summary>A bonus (or flying bonus) prefab: the component on a butterfly.</summary>
        private static GameObject BonusPrefab<T>(string name) where T : MonoBehaviour
        {
            T bonus = Kit.Add<T>(name);
            ButterflyControl butterfly = Butterfly(bonus.transform);
            bonus.Set("_butterfly", butterfly).Set("_sortingLayer", "Bonuses");
            // Only prefabs whose component is a Bonus get the animator. It is found by its full
            // name in the same assembly as Bonus.
            if (bonus is Bonus)
            {
                Type animator = typeof(Bonus).Assembly.GetType("Assets.Scripts.Minigames.SymbolBonus.BonusAnimator");
                bonus.gameObject.AddComponent(animator).Set("_butterfly", butterfly);
            }
            Kit.Defaults(bonus.gameObject);
            return bonus.gameObject;
        }

        private static ButterflyControl Butterfly(Transform parent)
        {
            GameObject go = Kit.Go("ButterflyView", parent);
            var renderers = new List<SpriteRenderer>();
            // Renderers are added in the order body, left wing, right wing, which matches indices
            // 0 to 2 below.
            foreach (string part in new[] { "Body", "LeftWing", "RightWing" })
            {
                renderers.Add(Kit.Renderer(part, go.transform, "butterfly_" + part.ToLower(), 0.4f, 0.4f));
            }
            return go.AddComponent<ButterflyControl>().Set("body", renderers[0]).Set("leftWing", renderers[1]).Set("rightWing", renderers[2])
                .Set("animator", go.AddComponent<Animator>()).Set("bodiesPalette", new[] { Palette[0], Palette[5] })
                .Set("wingsPalette", new[] { Palette[1], Palette[2], Palette[4], Palette[7] });
        }

        /// <summary>A world-space canvas at the origin, a hundred of its units to a world unit.</summary>
        private static Transform WorldCanvas(string name)
        {
            RectTransform rect = Kit.Ui(name, null, 0f, 0f, 1334f, 1000f);
            rect.localScale = new Vector3(0.01f, 0.01f, 1f);
            // The canvas is a root object drawn in world space, at the size and scale set just
            // above.
            rect.gameObject.AddComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            return rect;
        }
    }
}

// The animated letters (controller C): Minigame2, a board of the 26 letters that opens each letter's scene, and
// LetterTest, one letter scene on its own.
using Assets.Scripts.Gui.MinigamesGui;
using Assets.Scripts.Minigames.MinigamesController;
using Assets.Scripts.Minigames.Symbols.AnimLetter;
using Assets.Scripts.Minigames.SymbolsBoard;
using Assets.Scripts.Minigames.SymbolsBoard.SymbolButton;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;

namespace Example
{
    public static class MinigameCScene
    {
        public static void Build()
        {
            Kit.Camera();
            MinigameCController controller = Kit.Add<MinigameCController>("Controller");

            Transform boardCanvas = Kit.Canvas("SymbolsBoardGui");
            SymbolsBoardGui boardGui = boardCanvas.gameObject.AddComponent<SymbolsBoardGui>();
            boardGui.Set("_minigameController", controller);
            Kit.Button("Home", boardCanvas, 80f, 720f, boardGui.BackToMenu);

            SpriteRenderer bg = Kit.Add<SpriteRenderer>("SymbolsBoard");
            bg.sprite = Kit.Sprite("board_bg", 13f, 10f);
            SymbolsBoardC board = bg.gameObject.AddComponent<SymbolsBoardC>();
            for (int i = 0; i < 26; i++)
            {
                SymbolButton(((char)('A' + i)).ToString(), board.transform, new Vector3((i % 7 - 3) * 1.7f, 3f - i / 7 * 2f, 0f));
            }
            board.Set("_gui", boardGui).Set("_minigameId", 2).Set("_bg", bg);

            AnimLettersGame game = Kit.Add<AnimLettersGame>("AnimLettersGame");
            game.Set("particles", Kit.Add<ParticleSystem>("TapParticles", game.transform));

            Transform gameCanvas = Kit.Canvas("AnimLettersGameGui");
            AnimLettersGameGui gui = gameCanvas.gameObject.AddComponent<AnimLettersGameGui>();
            gui.Set("_minigameController", controller);
            Kit.Button("Home", gameCanvas, 80f, 720f, gui.BackToMenu);
            Kit.Button("Back", gameCanvas, 80f, 640f, gui.BackToSymbolsBoard);
            Kit.Button("Prev", gameCanvas, 100f, 50f, gui.PreviousSymbol);
            Kit.Button("Replay", gameCanvas, 512f, 50f, gui.Restart);
            Kit.Button("Next", gameCanvas, 924f, 50f, gui.NextSymbol);

            Transform loaderCanvas = Kit.Canvas("LoaderScreen");
            loaderCanvas.GetComponent<Canvas>().sortingOrder = 50;
            Image fade = Kit.Ui<Image>("Fade", loaderCanvas, 512f, 384f, Screen.width, Screen.height);
            fade.sprite = Kit.Sprite("loader_bg");
            LoaderScreen loader = fade.gameObject.AddComponent<LoaderScreen>().Set("_bg", fade).Set("_fadeTime", 0.3f);

            controller.Set("_minigameId", 2).Set("_baseSymbolsBoard", board).Set("_animLettersGame", game)
                .Set("_animLettersGameGui", gui).Set("_loaderScreen", loader);
            foreach (GameObject root in Player.Roots())
            {
                Kit.Defaults(root);
            }
        }

        /// <summary>A letter button: its letter, the letter's name (shown once done), its picture and a lock.</summary>
        private static void SymbolButton(string id, Transform board, Vector3 position)
        {
            GameObject go = Kit.Go("Btn" + id, board);
            go.transform.localPosition = position;
            Kit.Add<SpriteRenderer>("Letter", go.transform).sprite = Kit.Sprite("letter_" + id, 1.4f, 1.4f);
            SpriteRenderer name = Kit.Add<SpriteRenderer>("Name", go.transform);
            name.sprite = Kit.Sprite("name_" + id, 1.4f, 0.4f);
            name.transform.localPosition = new Vector3(0f, -0.8f, 0f);
            SymbolImageC picture = Kit.Add<SymbolImageC>("Picture", go.transform);
            picture.gameObject.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("picture_" + id);
            SpriteRenderer locked = Kit.Add<SpriteRenderer>("Lock", go.transform);
            locked.sprite = Kit.Sprite("lock", 0.8f, 0.8f);
            go.AddComponent<SymbolButtonC>().Set("_symbolId", id).Set("_isLock", locked.gameObject)
                .Set("LetterName", name.gameObject).Set("SymbolImage", picture);
        }

        public static void BuildTest()
        {
            Kit.Camera();
            AnimLettersGameTest test = Kit.Add<AnimLettersGameTest>("AnimLettersGameTest");
            test.Set("sceneAnimation", LetterScenes.Build('A').GetComponent<SkeletonAnimation>());
            Transform canvas = Kit.Canvas("Gui");
            Kit.Button("Home", canvas, 80f, 720f, test.BtnHome);
            foreach (GameObject root in Player.Roots())
            {
                Kit.Defaults(root);
            }
        }
    }
}

// The animated letters (controller C): Minigame2, a board of the 26 letters that opens each letter's scene, and
// LetterTest, one letter scene on its own.
using Assets.Scripts.Gui.MinigamesGui;
using Assets.Scripts.Minigames.MinigamesController;
using Assets.Scripts.Minigames.Symbols.AnimLetter;
using Assets.Scripts.Minigames.SymbolsBoard;
using Assets.Scripts.Minigames.SymbolsBoard.SymbolButton;
using UnityEngine;

namespace Example
{
    public static class MinigameCScene
    {
        /// <summary>
        /// Creates the letter board scene's objects and wires them: the controller gets minigame id
        /// 2, the board, the animated letters game, its GUI and a fader loader screen, while the
        /// board gets its GUI, the same id and its background renderer.
        /// </summary>
        public static void Build()
        {
            Kit.Camera();
            MinigameCController controller = Kit.Add<MinigameCController>("Controller");

            SymbolsBoardGui boardGui = Kit.BoardGui<SymbolsBoardGui>(controller);

            SpriteRenderer bg = Kit.Renderer("SymbolsBoard", null, "board_bg", 13f, 10f);
            SymbolsBoardC board = bg.gameObject.AddComponent<SymbolsBoardC>();
            for (int i = 0; i < 26; i++)
            {
                // Lays the 26 buttons out seven to a row: x is (column - 3) * 1.7, from -5.1 to
                // 5.1, and y drops by 2 per row from 3. For example i = 10 ('K') gives column 3
                // and row 1, so (0, 1); the fourth row holds only V to Z.
                SymbolButton(((char)('A' + i)).ToString(), board.transform, new Vector3((i % 7 - 3) * 1.7f, 3f - i / 7 * 2f, 0f));
            }
            board.Set("_gui", boardGui).Set("_minigameId", 2).Set("_bg", bg);

            AnimLettersGame game = Kit.Add<AnimLettersGame>("AnimLettersGame");
            game.Set("particles", Kit.Add<ParticleSystem>("TapParticles", game.transform));

            var gui = Kit.Canvas("AnimLettersGameGui").gameObject.AddComponent<AnimLettersGameGui>().Set("_minigameController", controller);
            Kit.WritingButtons(gui, "Replay", (80f, 720f), (80f, 640f), (100f, 50f), (512f, 50f), (924f, 50f));
            LoaderScreen loader = LoaderPrefab.Fader("LoaderScreen", 50, "Fade", 512f, 384f, 0.3f);

            controller.Set("_minigameId", 2).Set("_baseSymbolsBoard", board).Set("_animLettersGame", game)
                .Set("_animLettersGameGui", gui).Set("_loaderScreen", loader);
        }

        /// <summary>A letter button: its letter, the letter's name (shown once done), its picture and a lock.</summary>
        private static void SymbolButton(string id, Transform board, Vector3 position)
        {
            GameObject go = Kit.Go("Btn" + id, board);
            go.transform.localPosition = position;
            Kit.Renderer("Letter", go.transform, "letter_" + id, 1.4f, 1.4f);
            GameObject name = Kit.Renderer("Name", go.transform, "name_" + id, 1.4f, 0.4f).gameObject;
            // The name sits 0.8 below the centre of the 1.4 by 1.4 letter sprite.
            name.transform.localPosition = new Vector3(0f, -0.8f, 0f);
            SymbolImageC picture = Kit.Add<SymbolImageC>("Picture", go.transform);
            picture.gameObject.AddComponent<SpriteRenderer>().sprite = Kit.Sprite("picture_" + id);
            GameObject locked = Kit.Renderer("Lock", go.transform, "lock", 0.8f, 0.8f).gameObject;
            // Each button gets its letter as its id and references to its lock, name and picture
            // objects; every sprite name follows the letter, such as letter_A or picture_A.
            go.AddComponent<SymbolButtonC>().Set("_symbolId", id).Set("_isLock", locked).Set("LetterName", name).Set("SymbolImage", picture);
        }

        public static void BuildTest()
        {
            Kit.Camera();
            AnimLettersGameTest test = Kit.Add<AnimLettersGameTest>("AnimLettersGameTest");
            // Only the letter A's scene is built here, and the test is given its
            // SkeletonAnimation; the Home button calls the test's BtnHome.
            test.Set("sceneAnimation", LetterScenes.Build('A').GetComponent<SkeletonAnimation>());
            Transform canvas = Kit.Canvas("Gui");
            Kit.Button("Home", canvas, 80f, 720f, test.BtnHome);
        }
    }
}

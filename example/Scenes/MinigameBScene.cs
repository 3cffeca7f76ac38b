// The scenes of the letter tracing minigames (controller B): Minigame3 (capitals) and Minigame4 (small letters). The
// symbols board with its 26 letter buttons (stars, lock) and GUI (total progress), the writing board with its note
// lines, picture and GUI, the letters and their data (word, picture), and the letter win screen.
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Game;
using Assets.Scripts.Gui.MinigamesGui;
using Assets.Scripts.Minigames.Levels;
using Assets.Scripts.Minigames.MinigamesController;
using Assets.Scripts.Minigames.Symbols;
using Assets.Scripts.Minigames.SymbolsBoard;
using Assets.Scripts.Minigames.SymbolsBoard.SymbolButton;
using Assets.Scripts.Minigames.WritingBoard;
using Assets.Scripts.Utils;
using UnityEngine;
using UnityEngine.Hosting;
using UnityEngine.UI;

namespace Example
{
    public static class MinigameBScene
    {
        /// <summary>
        /// Words[i] belongs to the letter 'A' + i, and there are 26 entries, one per letter.
        /// </summary>
        private static readonly string[] Words =
        {
            "Apple", "Ball", "Cat", "Dog", "Egg", "Fish", "Goat", "Hat", "Igloo", "Juice", "Kite", "Lion", "Moon", "Nest",
            "Owl", "Pig", "Queen", "Rabbit", "Sun", "Tree", "Umbrella", "Van", "Whale", "Xylophone", "Yoyo", "Zebra"
        };

        public static void Build(int minigameId)
        {
            Kit.Camera();
            MinigameBController controller = Kit.Add<MinigameBController>("Controller");
            SymbolsManager symbols = Kit.Add<SymbolsManager>("Symbols");
            symbols.Set("_symbolPrefabs", TracingLetters.Prefabs(minigameId));

            SymbolsBoardGuiB boardGui = Kit.BoardGui<SymbolsBoardGuiB>(controller);
            // The progress bar is added to the symbols board GUI, with a fill of the same size as
            // its child.
            Image bar = Kit.Ui<Image>("TotalProgress", boardGui.transform, 512f, 720f, 400f, 30f);
            bar.transform.SetSiblingIndex(0); // above Home
            Image fill = Kit.Ui<Image>("ProgressFill", bar.transform, 0f, 0f, 400f, 30f);
            boardGui.Set("_totalProgress", bar.gameObject.AddComponent<TotalProgress>().Set("_fill", fill));
            SymbolsBoardB board = Kit.Add<SymbolsBoardB>("SymbolsBoard");
            // The curve goes from 0 up to 1 halfway through and back to 0 at the end.
            var curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.5f, 1f), new Keyframe(1f, 0f));
            board.Set("_gui", boardGui).Set("_minigameId", minigameId).Set("_bg", Kit.Renderer("Background", board.transform, "board_bg", 13f, 10f))
                .Set("_jumpingLetterData", Kit.New(typeof(SymbolsBoardB), "JumpingLetterData").Set("_curve", curve));
            List<string> ids = TracingLetters.Ids(minigameId);
            for (int i = 0; i < ids.Count; i++)
            {
                // Seven buttons per row. x = (i % 7 - 3) * 1.8 runs from -5.4 to 5.4, and y = 2.7
                // - (i / 7) * 1.8 uses integer division. For 26 letters the rows hold 7, 7, 7 and
                // 5; i = 25 lands at 1.8, -2.7.
                LetterButton(ids[i], board.transform, new Vector3((i % 7 - 3) * 1.8f, 2.7f - i / 7 * 1.8f, 0f));
            }

            Transform writingCanvas = Kit.Canvas("WritingBoardGui");
            WritingBoardGuiB writingGui = writingCanvas.gameObject.AddComponent<WritingBoardGuiB>();
            writingGui.Set("_minigameController", controller).Set("_symbolText", Kit.Ui<Text>("SymbolText", writingCanvas, 512f, 720f, 200f, 60f));
            Kit.WritingButtons(writingGui, "Restart", (80f, 720f), (80f, 640f), (200f, 60f), (512f, 60f), (824f, 60f));
            WritingBoardB writingBoard = Kit.Add<WritingBoardB>("WritingBoard");
            Transform t = writingBoard.transform;
            // The picture renderer is created first so its transform and renderer can go into
            // SymbolImageData.
            SpriteRenderer picture = Kit.Add<SpriteRenderer>("SymbolImage", t);
            // This reuses the writing handler built by MinigameAScene.
            writingBoard.Set("_gui", writingGui).Set("_writingHandler", MinigameAScene.Handler(t))
                .Set("_bg", Kit.Renderer("Background", t, "writing_bg", 13f, 10f))
                .Set("_noteLines", Kit.Add<NoteLines>("NoteLines", t).Set("_lineSprite", Kit.Sprite("note_line", 13f, 0.04f)))
                .Set("_defaultNoteLinesData", Kit.New(typeof(WritingBoardB), "DefaultNoteLinesData").Set("_yPositions", new List<float> { 1.5f, 0f, -1.5f }))
                .Set("_symbolImageData", Kit.New(typeof(WritingBoardB), "SymbolImageData").Set("_symbolImageTransform", picture.transform)
                    .Set("_symbolImageRenderer", picture).Set("_pos2", new Vector2(5f, 3f)).Set("_boundsHeight2", 2f));

            // Data is passed as a method group, for Player.Asset to call.
            controller.Set("_minigameId", minigameId).Set("_symbolsManager", symbols).Set("_baseSymbolsBoard", board)
                .Set("_baseWritingBoard", writingBoard).Set("_symbolsData", Player.Asset(Data)).Set("_letterDoneScreen", WinScreen());
        }

        private static void LetterButton(string id, Transform board, Vector3 position)
        {
            GameObject go = Kit.Go("Btn" + id, board);
            go.transform.localPosition = position;
            Kit.Renderer("Body", go.transform, "button", 1.6f, 1.6f);
            Kit.Renderer("Label", go.transform, "label_" + id);
            // The three stars sit in a row under the button, at x -0.45, 0 and 0.45.
            var stars = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                stars[i] = Kit.Renderer("Star" + (i + 1), go.transform, "star", 0.4f, 0.4f).gameObject;
                stars[i].transform.localPosition = new Vector3((i - 1) * 0.45f, -0.65f, 0f);
            }
            go.AddComponent<SymbolButtonB>().Set("_symbolId", id).Set("_isLock", Kit.Renderer("Lock", go.transform, "lock", 0.8f, 0.8f).gameObject)
                .Set("_star1Active", stars[0]).Set("_star2Active", stars[1]).Set("_star3Active", stars[2]);
        }

        /// <summary>Each letter's word and picture: the vowels' pictures are vectorized (parts), the others sprites.</summary>
        private static SymbolsData Data()
        {
            var data = new SymbolsData { name = "SymbolsData" };
            IList items = Kit.List(typeof(SymbolsData), "SymbolData");
            for (int i = 0; i < Words.Length; i++)
            {
                string word = Words[i].ToLower();
                // The id is the letter itself and the name is the capitalised word: i = 1 gives
                // "B" and "Ball".
                object item = Kit.Item(items, "_symbolId", ((char)('A' + i)).ToString()).Set("_name", Words[i]);
                // Vowels get a two-part picture. For i = 4, 'E', the parts are picture_egg_body
                // and picture_egg_top. Other letters, such as B, get a single sprite like
                // picture_ball.
                if ("AEIOU".IndexOf((char)('A' + i)) >= 0)
                {
                    GroupedBounds vectorized = Kit.Add<GroupedBounds>("Picture" + Words[i]);
                    Kit.Renderer("Body", vectorized.transform, "picture_" + word + "_body", 2f, 2f);
                    Kit.Renderer("Top", vectorized.transform, "picture_" + word + "_top", 0.8f, 0.8f).transform.localPosition = new Vector3(0.3f, 1.3f, 0f);
                    item.Set("_vectorized", vectorized.gameObject);
                }
                else
                {
                    item.Set("_image", Kit.Sprite("picture_" + word, 3f, 2f));
                }
                items.Add(item);
            }
            return data.Set("_symbols", items);
        }

        private static LetterWinScreen WinScreen()
        {
            Transform canvas = Kit.Canvas("LetterWinScreen", 10);
            LetterWinScreen screen = canvas.gameObject.AddComponent<LetterWinScreen>();
            // Both GoodJob and NiceWork use the NiceWork animation, while Excellent uses its own.
            screen.Word = new List<GameObject>
            {
                Word<NiceWork>("GoodJob", canvas).gameObject, Word<NiceWork>("NiceWork", canvas).gameObject, Word<Excellent>("Excellent", canvas).gameObject
            };
            screen.listStarAnimation = new List<Animation>();
            for (int i = 0; i < 3; i++)
            {
                // The stars sit at x 392, 512 and 632. Each one has two clips, FullStar at 0.5 s
                // and ScaleStar at 0.3 s.
                Image star = Kit.Ui<Image>("Star" + (i + 1), canvas, 392f + i * 120f, 420f, 100f, 100f);
                star.sprite = Kit.Sprite("star_empty");
                Kit.Ui<Image>("FullStar", star.transform, 0f, 0f, 100f, 100f).sprite = Kit.Sprite("star_full");
                screen.listStarAnimation.Add(Animated(star.gameObject, "FullStar", 0.5f, "ScaleStar", 0.3f));
            }
            RectTransform buttons = Kit.Ui("Buttons", canvas, 512f, 150f, 400f, 100f);
            screen.listBtnAnimation = new List<Animation>
            {
                Animated(Kit.Button("WinRestart", buttons, -120f, 0f, screen.OnBtnRestartClick).gameObject, "ButtonShift", 0.5f),
                Animated(Kit.Button("WinNext", buttons, 120f, 0f, screen.OnBtnNextLetterClick).gameObject, "ButtonShift", 0.5f)
            };
            RectTransform trumpets = Kit.Ui("Trumpets", canvas, 512f, 400f, 1024f, 300f);
            // The Blow animation is not stored in any field. The screen holds only the
            // TrumpetsAnimation.
            Animated(trumpets.gameObject, "Blow", 2f);
            screen.trumpetsAnimation = trumpets.gameObject.AddComponent<TrumpetsAnimation>();
            screen.trumpetLeft = Kit.Ui<Image>("TrumpetLeft", trumpets, -380f, 0f, 200f, 100f).rectTransform;
            screen.trumpetRight = Kit.Ui<Image>("TrumpetRight", trumpets, 380f, 0f, 200f, 100f).rectTransform;
            RectTransform particles = Kit.Ui("Particles", canvas, 0f, 0f, 1024f, 768f);
            Kit.Go("SaluteLeft", particles).AddComponent<ParticleSystem>();
            Kit.Go("SaluteRight", particles).AddComponent<ParticleSystem>();
            var shapes = new List<Sprite> { Kit.Sprite("confetti_square", 0.1f, 0.1f), Kit.Sprite("confetti_strip", 0.05f, 0.2f) };
            var colors = new List<Color> { new Color(1f, 0.3f, 0.3f), new Color(1f, 0.9f, 0.2f), new Color(0.2f, 0.7f, 0.9f) };
            // Twelve pieces are spread 85 apart from x 40 to x 975, with y cycling through 780,
            // 820 and 860. Every piece shares the same two lists.
            for (int i = 0; i < 12; i++)
            {
                Confetti piece = Kit.Ui<Image>("Confetti", particles, 40f + i * 85f, 780f + i % 3 * 40f, 12f, 12f).gameObject.AddComponent<Confetti>();
                piece.listSprite = shapes;
                piece.listColor = colors;
            }
            screen.Particles = particles.gameObject;
            return screen;
        }

        /// <summary>A word of the win screen, one Text a letter; T animates it (scales or jumps its letters).</summary>
        private static T Word<T>(string word, Transform canvas) where T : MonoBehaviour
        {
            // The word is 40 wide per letter, with letters centred: "Excellent" (9 letters) runs
            // from -160 to 160.
            RectTransform rect = Kit.Ui(word, canvas, 512f, 580f, word.Length * 40f, 80f);
            var letters = new List<Transform>();
            for (int i = 0; i < word.Length; i++)
            {
                // Each letter's Text is named after its character, so repeated letters share a
                // name, like the two o's of GoodJob.
                Text letter = Kit.Ui<Text>(word[i].ToString(), rect, (i - (word.Length - 1) / 2f) * 40f, 0f, 40f, 80f);
                letter.text = word[i].ToString();
                letters.Add(letter.transform);
            }
            T animation = rect.gameObject.AddComponent<T>();
            animation.Set("lt", letters);
            return animation;
        }

        /// <summary>A legacy Animation with the given clips (name, length in seconds, ...).</summary>
        private static Animation Animated(GameObject go, params object[] clips)
        {
            Animation animation = go.AddComponent<Animation>();
            for (int i = 0; i < clips.Length; i += 2)
            {
                animation.AddClip(new AnimationClip { length = (float)clips[i + 1] }, (string)clips[i]);
            }
            return animation;
        }
    }
}

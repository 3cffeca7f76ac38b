using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Minigames.Profile;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Win screen shown after a letter is finished: plays stars, voice, word, confetti and trumpets for
/// one to three stars, then loops the Restart and Next button animations until one is clicked.
/// </summary>
public class LetterWinScreen : MonoBehaviour
{
    // list word
    public List<GameObject> Word;
    // Анимации последовательного появления трех звезд
    public List<Animation> listStarAnimation;
    // Анимации движения кнопок Restart и Next
    public List<Animation> listBtnAnimation;
    // Трубы
    public RectTransform trumpetLeft;
    public RectTransform trumpetRight;

    // Салют
    public GameObject Particles;

    public TrumpetsAnimation trumpetsAnimation;

    // Интервал между движением кнопок
    public float timeIntervalMovingButton = 5f;
    // Время ожидания перед последовательным появлением звезд
    public float timeWaitBeforeScaleStar = 0.3f;
    // Время ожидания на появление конфетти
    public float timeWaitConfetti = 2f;
    // Время ожидания на появление трубы
    public float timeWaitTrumpetAnimation = 2f;
    // Скорость поворота трубы
    public float speedRotateTrumpet = 10f;
    // Скорость, с которой убираются трубы
    public float speedHideTrumpet = 15f;

    private float rotateAngle = 90f;
    private bool canPlayBtnAnim;

    // Начальный размер звезды с полной закрашкой
    private Vector3 initScaleForFullStar = new Vector3(0f, 0f, 0f);
    // For Tracking
    private int _minigameId;

    // Событие нажатия кнопки Restart
    private UnityEvent _onRestartButtonClick = new UnityEvent();

    public UnityEvent OnRestartButtonClick
    {
        get { return _onRestartButtonClick; }
    }

    // Событие нажатия кнопки Next
    private UnityEvent _onNextButtonClick = new UnityEvent();

    public UnityEvent OnNextButtonClick
    {
        get { return _onNextButtonClick; }
    }

    void Start()
    {
    }

    private void Update()
    {
    }

    /// <summary>
    /// Reset must run before the coroutine so a replayed screen starts with hidden stars and
    /// buttons at rest.
    /// </summary>
    public void startShowing(int minigameId, string symbolId)
    {
        _minigameId = minigameId;

        gameObject.SetActive(true);

        InitScreen();

        StartCoroutine(ShowAll(minigameId, symbolId));
    }

    // Обработчик нажатия кнопки Restart
    public void OnBtnRestartClick()
    {
        SoundManager.StopEverythingVoice();

        Tracking.TrackDoneRefreshEvent(_minigameId);

        // Clearing this flag ends the ShowButtons loop after its current wait, so no button keeps
        // shifting after leaving the screen.
        canPlayBtnAnim = false;

        _onRestartButtonClick.Invoke();
    }

    // Обработчик нажатия кнопки Next
    public void OnBtnNextLetterClick()
    {
        SoundManager.StopEverythingVoice();

        Tracking.TrackDoneNextEvent(_minigameId);

        canPlayBtnAnim = false;

        _onNextButtonClick.Invoke();
    }

    // Начальные настройки параметров экрана
    private void InitScreen()
    {
        // Выключаем возможность проигрывания анимации кнопок
        canPlayBtnAnim = false;

        // Выключение салюта
        Particles.SetActive(false);

        // Сбрасываем поворот труб
        trumpetLeft.eulerAngles = new Vector3(0, 0, 0);
        trumpetRight.eulerAngles = new Vector3(0, 0, 0);

        // Сбрасываем размер внутренних звездочек
        foreach (var star in listStarAnimation)
        {
            // Child 0 is the filled inner star; zero scale hides it until the FullStar animation
            // grows it.
            star.transform.GetChild(0).localScale = initScaleForFullStar;
        }

        // Чтобы начали появляться заново кнопки Restart и Next
        foreach (var button in listBtnAnimation)
        {
            RectTransform rt = button.GetComponent<RectTransform>();
            // Puts each button back at y = 0 so a ButtonShift left mid-way by the previous showing
            // does not carry over.
            rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, 0f);
        }
    }

    // Показать трубы
    IEnumerator ShowTrampets()
    {
        float curAngle = 0f;

        yield return null;
    }

    // Спрятать трубы
    IEnumerator HideTrampets()
    {
        yield return null;
    }

    // Coroutine для последовательного появления графических элементов
    IEnumerator ShowAll(int minigameId, string symbolId)
    {
        var countStar = GameProfile.Instance.GetStarsOfLastPlayedSymbol(minigameId, symbolId);

        // dictTextForStars must hold a key for every star count, otherwise this lookup throws;
        // index is picked but not used below.
        var listText = GameSettings.dictTextForStars[countStar];

        var index = UnityEngine.Random.Range(0, listText.Count);

        trumpetsAnimation.gameObject.SetActive(false);

        for (int i = 0; i < Word.Count; i++)
        {
            Word[i].SetActive(false);
        }
        // countStar must be 1 to 3 and Word needs at least that many entries; 0 stars gives index
        // -1 and throws.
        Word[countStar-1].SetActive(true);

        if (countStar == 1) 
        {

            // Играем соответствующий голосовой файл
            SoundManager.StopEverythingVoice();
            SoundManager.PlaySound("cg_5");

            // Показываем текст
            yield return StartCoroutine(ShowText());

            // Показываем 1-у звезду с полной закрашкой
            yield return StartCoroutine(ShowStars(countStar));

        }
        else if (countStar == 2)
        {
            // Играем соответствующий голосовой файл
            SoundManager.StopEverythingVoice();
            SoundManager.PlaySound("cg_6");

            // Показываем текст
            yield return StartCoroutine(ShowText());

            // Включаем и запускаем конфетти 
            Particles.SetActive(true);
            var prt = Particles.GetComponentsInChildren<ParticleSystem>();
            foreach (var element in prt)
            {
                element.Play();
            }

            yield return new WaitForSeconds(timeWaitConfetti);

            // Показываем 2-ве звезды с полной закрашкой
            yield return StartCoroutine(ShowStars(countStar));
        }
        else if (countStar == 3)
        {
            // Play voice for  win
            SoundManager.StopEverythingVoice();
            SoundManager.PlaySound("cg_2");

            // Show text
            StartCoroutine(ShowText());

            // Выводим трубы
            yield return StartCoroutine(ShowTrampets());

            // Включаем и запускаем конфетти на обеих трубах
            Particles.SetActive(true);
            var prt = Particles.GetComponentsInChildren<ParticleSystem>();
            foreach (var element in prt)
            {
                element.Play();
            }

            trumpetsAnimation.gameObject.SetActive(true);
            trumpetsAnimation.StartAnimation();

            yield return new WaitForSeconds(timeWaitTrumpetAnimation);
            // Появление звезды с полной закраской
            yield return StartCoroutine(ShowStars(countStar));
        }

        // Показываем кнопки
        yield return StartCoroutine(ShowButtons());
    }

    // Coroutine для последовательного появления текста
    IEnumerator ShowText()
    {
        // Reaches every child with a StartAnimation method, NiceWork included, and not just the
        // visible word.
        gameObject.BroadcastMessage("StartAnimation");

        // Задержка на 1 секунду
        yield return new WaitForSeconds(1f);
    }

    // Coroutine для запуска анимации звезд
    IEnumerator ShowStars(int countStar)
    {
        // Получаем длину анимации
        var anim = listStarAnimation[0];
        // All stars are assumed to share the clip length of the first star's FullStar clip.
        var lengthAnimation = anim["FullStar"].length;

        // Запускаем анимации для на countStar звезд
        for (int i = 0; i < countStar; i++)
        {
            // Only the first countStar stars play, so listStarAnimation needs at least three
            // entries.
            listStarAnimation[i].Play("FullStar");
        }

        // Задержка
        yield return new WaitForSeconds(lengthAnimation + timeWaitBeforeScaleStar);

        // Получаем длину анимации
        anim = listStarAnimation[0];
        lengthAnimation = anim["ScaleStar"].length;

        // Запускаем анимации для на countStar звезд
        for (int i = 0; i < countStar; i++)
        {
            listStarAnimation[i].Play("ScaleStar");
        }

        // Задержка
        yield return new WaitForSeconds(lengthAnimation);
    }

    // Coroutine для показа кнопок Restart и Next
    IEnumerator ShowButtons()
    {
        // Включаем проигрывание анимации
        canPlayBtnAnim = true;

        // Проигрываем анимацию
        var anim = listBtnAnimation[0];
        var lengthAnimation = anim["ButtonShift"].length;

        int maxRangeBtn = listBtnAnimation.Count;
        int index = 0;

        // With a 0.5 s ButtonShift and the 5 s default interval, a random button moves every 5.5
        // s.
        while (canPlayBtnAnim)
        {
            // Выбираем одну из кнопок ( либо Restart либо Next )
            index = UnityEngine.Random.Range(0, maxRangeBtn);
            // Показываем её
            listBtnAnimation[index].Play("ButtonShift");
            // Задержка для следующего появления кнопки
            yield return new WaitForSeconds(lengthAnimation + timeIntervalMovingButton);
        }
    }

}

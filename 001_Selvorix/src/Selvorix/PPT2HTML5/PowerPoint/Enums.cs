namespace Selvorix.PPT2HTML5.PowerPoint
{
    /// <summary>
    /// Группа заполнителя, по которой выбирается стиль текста образца.
    /// </summary>
    public enum PlaceholderType
    {
        NotPlaceholder,
        Title,
        Body,
        Other
    }

    /// <summary>
    /// Действие по щелчку на тексте.
    /// </summary>
    public enum PActionType
    {
        None = 0,
        Hyperlink,
        NextSlide,
        PreviousSlide,
        FirstSlide,
        LastSlide,
        SlideNumber
    }

    /// <summary>
    /// Запуск анимации.
    /// </summary>
    public enum PAnimTriggerType
    {
        None,
        OnClick,
        WithPrevious,
        AfterPrevious
    }

    /// <summary>
    /// Вид анимации.
    /// </summary>
    public enum PAnimationEffectType
    {
        Signin,
        Signout,
        Empahsis,
        Path,
        Special
    }

    /// <summary>
    /// Эффект анимации; значения совпадают с MsoAnimEffect, пути перемещения названы MoveTo….
    /// </summary>
    public enum PAnimationEffectName
    {
        Appear = 1,
        Fly = 2,
        Dissolve = 9,
        Fade = 10,
        Wipe = 22,
        Zoom = 23,
        GrowShrink = 59,
        Spin = 61,
        MediaPlay = 83,
        MediaPause = 84,
        MediaStop = 85,
        MoveToLeft = 120,
        MoveToDown = 127,
        MoveToUp = 148,
        MoveToRight = 149,
        MediaPlayFromBookmark = 150
    }

    /// <summary>
    /// Направление анимации; значения совпадают с MsoAnimDirection.
    /// </summary>
    public enum PAnimationEffectDirection
    {
        None = 0,
        Up = 1,
        Right = 2,
        Down = 3,
        Left = 4
    }

    /// <summary>
    /// Эффект смены слайда; значения совпадают с PpEntryEffect, 0 — без эффекта.
    /// </summary>
    public enum PSlideTransitionEffect
    {
        Mixed = -2,
        None = 0,
        Cut = 257,
        CutThroughBlack = 258,
        Random = 513,
        BlindsHorizontal = 769,
        BlindsVertical = 770,
        CheckerboardAcross = 1025,
        CheckerboardDown = 1026,
        CoverLeft = 1281,
        CoverUp = 1282,
        CoverRight = 1283,
        CoverDown = 1284,
        CoverLeftUp = 1285,
        CoverRightUp = 1286,
        CoverLeftDown = 1287,
        CoverRightDown = 1288,
        Dissolve = 1537,
        Fade = 1793,
        UncoverLeft = 2049,
        UncoverUp = 2050,
        UncoverRight = 2051,
        UncoverDown = 2052,
        UncoverLeftUp = 2053,
        UncoverRightUp = 2054,
        UncoverLeftDown = 2055,
        UncoverRightDown = 2056,
        RandomBarsHorizontal = 2305,
        RandomBarsVertical = 2306,
        StripsUpLeft = 2561,
        StripsUpRight = 2562,
        StripsDownLeft = 2563,
        StripsDownRight = 2564,
        WipeLeft = 2817,
        WipeUp = 2818,
        WipeRight = 2819,
        WipeDown = 2820,
        BoxOut = 3073,
        BoxIn = 3074,
        SplitHorizontalOut = 3585,
        SplitHorizontalIn = 3586,
        SplitVerticalOut = 3587,
        SplitVerticalIn = 3588,
        CircleOut = 3845,
        DiamondOut = 3846,
        CombHorizontal = 3847,
        CombVertical = 3848,
        FadeSmoothly = 3849
    }

    /// <summary>
    /// Скорость смены слайда.
    /// </summary>
    public enum PSlideTransitionSpeed
    {
        Slow,
        Medium,
        Fast
    }
}

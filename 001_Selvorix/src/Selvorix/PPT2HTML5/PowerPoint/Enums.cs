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
        None = 0,
        Cut = 257,
        Dissolve = 1537,
        Fade = 1793,
        Wipe = 2817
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

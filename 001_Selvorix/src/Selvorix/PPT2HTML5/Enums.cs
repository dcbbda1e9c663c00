namespace Selvorix.PPT2HTML5
{
    /// <summary>
    /// Версия PowerPoint: старший номер версии приложения.
    /// </summary>
    public enum PowerPointVersion
    {
        PowerPoint_2003 = 11,
        PowerPoint_2007 = 12,
        PowerPoint_2016 = 16
    }

    /// <summary>
    /// Формат изображений; имя в нижнем регистре служит расширением файла и именем фильтра экспорта.
    /// </summary>
    public enum ImageFormat
    {
        Png = 0,
        Jpg,
        Gif,
        Bmp
    }

    /// <summary>
    /// Какие слайды конвертировать: все или диапазон из Settings.OutputRange.
    /// </summary>
    public enum OutputType
    {
        All = 0,
        Range
    }

    /// <summary>
    /// Формат аудио.
    /// </summary>
    public enum AudioFormat
    {
        MP3,
        OggVorbis
    }

    /// <summary>
    /// Формат видео.
    /// </summary>
    public enum VideoFormat
    {
        MP4,
        OggTheora,
        WebM
    }
}

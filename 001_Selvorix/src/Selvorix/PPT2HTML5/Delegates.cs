/*
 * Callback signatures for the converter's progress and results: slide, shape and thumbnail
 * progress, the results of opening, thumbnails and conversion, and the start and finish of each
 * audio or video conversion, which carry their format.
 */
namespace Selvorix.PPT2HTML5
{
    public delegate void OnThumbItemProcessDelegate( int slideNum, int framesCount, string thumb );

    public delegate void OnThumbsGeneratedDelegate( ThumbsGeneratedResult result );

    public delegate void OnPresentationOpenedDelegate( PresentationOpenedResult result );

    public delegate void OnConversionFinishDelegate( ConversionFinishResult result );

    public delegate void OnSlideProcessDelegate( int slideNum, int slidesCount );

    public delegate void OnShapeProcessDelegate( int shapeNum, int shapesCount );

    public delegate void OnVideoConversionStart( VideoFormat format );

    public delegate void OnVideoConversionFinish( VideoFormat format );

    public delegate void OnAudioConversionStart( AudioFormat format );

    public delegate void OnAudioConversionFinish( AudioFormat format );
}

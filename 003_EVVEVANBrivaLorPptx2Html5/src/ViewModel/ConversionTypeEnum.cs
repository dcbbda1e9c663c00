/*
 * Chooses whether a run converts one pptx file or a whole folder.
 */
namespace EVVEVAN.BrivaLor.Pptx2Html5.ViewModel
{
    public enum ConversionTypeEnum
    {
        SingleFile,
        Folder
    }
}

/*
 * Lists three label kinds: FreeType (0), FreeTypeAndDrop (1) and DropOnly (2).
 */
namespace FenleNix.Platform.Enums
{
    public enum LabelTypeEnum
    {
        FreeType,
        FreeTypeAndDrop,
        DropOnly
    }
}

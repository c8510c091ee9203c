/*
 * Lists template actions, from AddedTemplate (0) to SetTemplateFile (3).
 */
namespace FenleNix.Platform.Enums
{
    public enum TemplatesAction
    {
        AddedTemplate,
        ModifiedTemplate,
        DeletedTemplate,
        SetTemplateFile
    }
}

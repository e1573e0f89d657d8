/*
 * Holds one read-only template name; it does not derive from EventArgs.
 */
namespace BusinessEntity
{
    public class TemplateNameEventArgs
    {
        public string TemplateName { get; }

        public TemplateNameEventArgs(string templateName)
        {
            TemplateName = templateName;
        }
    }
}

/*
 * Declares an empty service class whose only member is a parameterless constructor.
 */
namespace PririNix.Welbelor.Services
{
    public class TemplateRenderService
    {
        public TemplateRenderService()
        {
        }
    }
}

/*
 * Read request model whose selection type defaults to Undelivered, with header fields from
 * MBaseModel.
 */
namespace PririNix.Welbelor.Models
{
    public class MReadRQ : MBaseModel
    {
        public string SelectionType { get; set; }

        public MReadRQ()
        {
            SelectionType = "Undelivered";
        }
    }
}

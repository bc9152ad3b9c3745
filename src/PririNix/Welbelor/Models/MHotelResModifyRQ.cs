/*
 * Holds the reservation id value and type to acknowledge, on top of the shared header fields.
 */
namespace PririNix.Welbelor.Models
{
    public class MHotelResModifyRQ: MBaseModel
    {
        public string ResIDValue { get; set; }
        public string ResIDType { get; set; }

        public MHotelResModifyRQ()
        {
        }

    }
}

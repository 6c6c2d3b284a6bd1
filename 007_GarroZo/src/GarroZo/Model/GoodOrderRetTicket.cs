/*
 * Describes one ticket entry listed in GoodOrderRetInfo.ticketInfos as three string values that
 * start empty and are stored exactly as given, with no check of fState.
 */
namespace GarroZo.Model {
    public class GoodOrderRetTicket {
        private string _fId = string.Empty;

        public string fId {
            get { return _fId; }
            set { _fId = value; }
        }

        private string _fName = string.Empty;

        public string fName {
            get { return _fName; }
            set { _fName = value; }
        }

        private string _fState = string.Empty;

        public string fState {
            get { return _fState; }
            set { _fState = value; }
        }
    }
}

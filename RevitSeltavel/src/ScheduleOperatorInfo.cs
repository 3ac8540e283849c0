/*
 * Pairs a Revit schedule filter type with a text string; both values are fixed by the constructor,
 * since the private setters keep outside code from changing them afterwards.
 */
namespace RevitSeltavel
{
    public class ScheduleOperatorInfo
    {
        private Autodesk.Revit.DB.ScheduleFilterType _scheduleFilterType;
        private string _scheduleFilterText;

        public Autodesk.Revit.DB.ScheduleFilterType Type
        {
            private set { _scheduleFilterType = value; }
            get { return _scheduleFilterType; }
        }

        public string Text
        {
            private set { _scheduleFilterText = value; }
            get { return _scheduleFilterText; }
        }

        public ScheduleOperatorInfo(Autodesk.Revit.DB.ScheduleFilterType type,string text)
        {
            Type = type;
            // A null text is stored as given, with no check.
            Text = text;
        }
    }
}

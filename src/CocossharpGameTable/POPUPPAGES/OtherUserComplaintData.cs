using MisaZa.Views.CommanPages;

namespace MisaZa.Views.CocossharpGameTable.POPUPPAGES
{
    /// <summary>
    /// The report-abuse page for another player at the table.
    /// </summary>
    public class OtherUserComplaintData : TitledPopup
    {
        public OtherUserComplaintData(string userName, string userId) : base("Report Abuse", userName, "User ID : " + userId) { }
    }
}

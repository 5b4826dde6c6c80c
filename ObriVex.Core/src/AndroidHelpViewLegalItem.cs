/*
 * A help list entry holding a Details text, which raises a change notification whenever it is set.
 */
namespace ObriVex.Core
{
	public class AndroidHelpViewLegalItem : HelpViewItem
	{
		public AndroidHelpViewLegalItem()
		{
		}

		private string _details;

		public string Details
		{
			get { return _details; }
			set
			{
				_details = value;
				RaisePropertyChanged("Details");
			}
		}
	}
}

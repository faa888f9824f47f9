/*
 * Holds one feedback text as an editable model: assigning a different string, compared ordinally
 * so a change in case counts, marks the model changed and raises a property change.
 */
using ZiP.App.Mvvm.Models.Base;

namespace EvsaTra.Models
{
    public class FeedBackModel : EditableAndValidatableBase
    {
        private string feedback = null;

        public string Feedback
        {
            get => feedback;
            set
            {
                if (System.StringComparer.Ordinal.Equals(feedback, value))
                {
                    return;
                }

                this.feedback = value;
                this.IsChanged = true;
                this.OnPropertyChanged();
            }
        }
    }
}

/*
 * Wraps a test goal result as an editable view model that tracks changes. The rating, note, goal
 * id and id are copied from the result DTO, and the display name is looked up among the component
 * type's test goals. Commit writes the edits back onto the same DTO and stamps it with the current
 * time. The second Create builds a blank result for a goal that has no result yet.
 */
using System;
using System.Linq;

using EvsaTra.Api;

using ZiP.App.Mvvm.Models.Base;

namespace EvsaTra.ViewModels.FieldTesting
{
    public class TestResultViewModel : EditableAndValidatableBase
    {
        private Guid id;
        private string name;
        private int rating;
        private string note;
        private Guid testGoalId;
        private TestGoalResultDto result;

        public Guid Id
        {
            get => id;
            set
            {
                if (id == value)
                {
                    return;
                }

                id = value;
                IsChanged = true;
                OnPropertyChanged(nameof(Id));
            }
        }

        public string Name
        {
            get => name;
            set
            {
                if (string.Equals(name, value, StringComparison.Ordinal))
                {
                    return;
                }

                name = value;
                IsChanged = true;
                OnPropertyChanged(nameof(Name));
            }
        }

        public int Rating
        {
            get => rating;
            set
            {
                if (rating == value)
                {
                    return;
                }

                rating = value;
                IsChanged = true;
                OnPropertyChanged(nameof(Rating));
            }
        }

        public string Note
        {
            get => note;
            set
            {
                if (string.Equals(note, value, StringComparison.Ordinal))
                {
                    return;
                }

                note = value;
                IsChanged = true;
                OnPropertyChanged(nameof(Note));
            }
        }

        public Guid TestGoalId
        {
            get => testGoalId;
            set
            {
                if (testGoalId == value)
                {
                    return;
                }

                testGoalId = value;
                IsChanged = true;
                OnPropertyChanged(nameof(TestGoalId));
            }
        }

        public TestGoalResultDto Result
        {
            get => result;
            set
            {
                if (Equals(result, value))
                {
                    return;
                }

                result = value;
                IsChanged = true;
                OnPropertyChanged(nameof(Result));
            }
        }

        public TestResultViewModel()
        {
            // Result is excluded from change detection, so assigning the wrapped DTO is not
            // treated as an edit.
            ChangeDetectionIgnoredProperties.Add(nameof(Result));
        }

        /// <summary>
        /// Runs the base commit, then writes the rating, goal id, note and id onto Result. With no
        /// Result, only the base commit runs.
        /// </summary>
        public override void Commit()
        {
            base.Commit();

            if (Result != null)
            {
                Result.Value = Rating;
                Result.TestGoalId = TestGoalId;
                Result.Note = Note;
                Result.Id = Id;
                // Every commit overwrites Indate with the local current time, even when nothing
                // was edited.
                Result.Indate = DateTime.Now;
            }
        }

        /// <summary>
        /// The rating comes from the text form of Value: null becomes "0" and then 0. Text that is
        /// not an integer, such as "3.5", makes int.Parse throw. Name is null when no test goal has
        /// a matching id.
        /// </summary>
        public static TestResultViewModel Create(ComponentTypeDto componentType, TestGoalResultDto goalResult)
        {
            return new TestResultViewModel
            {
                Result = goalResult,
                Rating = int.Parse(goalResult.Value?.ToString() ?? "0"),
                Note = goalResult.Note,
                TestGoalId = goalResult.TestGoalId,
                Id = goalResult.Id,
                Name = componentType.TestGoals.FirstOrDefault(t => t.Id == goalResult.TestGoalId)?.Name,
            };
        }

        /// <summary>
        /// Builds a blank result for the goal, with an empty Guid id, no note and a null value,
        /// then goes through the other Create, so Rating starts at 0.
        /// </summary>
        public static TestResultViewModel Create(ComponentTypeDto componentType, TestGoalDto goal)
        {
            return Create(componentType, new TestGoalResultDto { Id = Guid.Empty, Indate = DateTime.Now, Note = null, TestGoalId = goal.Id, Value = null });
        }
    }
}

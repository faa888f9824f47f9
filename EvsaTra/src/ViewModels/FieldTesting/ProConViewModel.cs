/*
 * Wraps a pro/con DTO as an editable view model that tracks changes. Create copies the DTO's
 * fields into the view model's properties. Every property setter marks the model changed when the
 * value differs, and Commit writes the edited values back onto the same DTO instance. Source
 * itself is excluded from change detection.
 */
using System;

using EvsaTra.Api;

using ZiP.App.Mvvm.Models.Base;

namespace EvsaTra.ViewModels.FieldTesting
{
    public class ProConViewModel : EditableAndValidatableBase
    {
        private ProConDto source;
        private ProConType type;
        private string text;
        private string header;
        private Guid id;
        private Guid componentTestId;

        /// <summary>
        /// Source is registered as ignored, so replacing the wrapped DTO does not count as an edit.
        /// </summary>
        public ProConViewModel()
        {
            ChangeDetectionIgnoredProperties.Add(nameof(Source));
        }

        /// <summary>
        /// Runs the base commit first, then copies all five edited values onto Source. With no
        /// Source, only the base commit takes effect.
        /// </summary>
        public override void Commit()
        {
            base.Commit();

            if (Source == null)
            {
                return;
            }

            Source.Id = Id;
            Source.ComponentTestId = ComponentTestId;
            Source.Header = Header;
            Source.Text = Text;
            Source.Type = Type;
        }

        /// <summary>
        /// The initializer runs the setters, so any field that differs from its default leaves
        /// IsChanged true on the new instance. A null argument throws before anything is assigned.
        /// </summary>
        public static ProConViewModel Create(ProConDto proCon)
        {
            return new ProConViewModel
            {
                Source = proCon,
                ComponentTestId = proCon.ComponentTestId,
                Id = proCon.Id,
                Header = proCon.Header,
                Text = proCon.Text,
                Type = proCon.Type
            };
        }

        public ProConDto Source
        {
            get => source;
            set
            {
                // Reference or Equals comparison of the DTO; an equal value causes no notification
                // and no change flag.
                if (Equals(source, value))
                {
                    return;
                }

                source = value;
                IsChanged = true;
                OnPropertyChanged(nameof(Source));
            }
        }

        public ProConType Type
        {
            get => type;
            set
            {
                if (type == value)
                {
                    return;
                }

                type = value;
                IsChanged = true;
                OnPropertyChanged(nameof(Type));
            }
        }

        public string Text
        {
            get => text;
            set
            {
                // Ordinal comparison treats case differences as edits, for example "pro" versus
                // "Pro".
                if (string.Equals(text, value, StringComparison.Ordinal))
                {
                    return;
                }

                text = value;

                IsChanged = true;
                OnPropertyChanged(nameof(Text));
            }
        }

        public string Header
        {
            get => header;
            set
            {
                if (string.Equals(header, value, StringComparison.Ordinal))
                {
                    return;
                }

                header = value;
                IsChanged = true;
                OnPropertyChanged(nameof(Header));
            }
        }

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

        public Guid ComponentTestId
        {
            get => componentTestId;
            set
            {
                if (componentTestId == value)
                {
                    return;
                }

                componentTestId = value;
                IsChanged = true;
                OnPropertyChanged(nameof(ComponentTestId));
            }
        }
    }
}

/*
 * Passes a feedback model only when its feedback text is not empty.
 */
using FluentValidation;
using EvsaTra.Models;

namespace EvsaTra.Validators
{
    public class FeedbackValidator : AbstractValidator<FeedBackModel>
    {
        public FeedbackValidator()
        {
            RuleFor(x => x.Feedback).NotEmpty();
        }
    }
}

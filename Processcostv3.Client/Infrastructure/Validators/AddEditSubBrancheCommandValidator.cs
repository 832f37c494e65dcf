/*
 * Defines one FluentValidation rule for AddEditSubBrancheCommand: SubBrancheName may not be null,
 * empty or whitespace only.
 */
using FluentValidation;
using Processcostv3.Application.Features.SubBranche.Commands.AddEdit;

namespace Processcostv3.Client.Infrastructure.Validators
{
    /// <summary>
    /// The [Required] mark of the command.
    /// </summary>
    public class AddEditSubBrancheCommandValidator : AbstractValidator<AddEditSubBrancheCommand>
    {
        public AddEditSubBrancheCommandValidator()
        {
            RuleFor(c => c.SubBrancheName).NotEmpty();
        }
    }
}

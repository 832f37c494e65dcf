/*
 * Defines FluentValidation rules for AddEditProjectsCommand that cover the customer number, the
 * company and the postal code.
 */
using FluentValidation;
using Processcostv3.Application.Features.Project.Commands.AddEdit;

namespace Processcostv3.Client.Infrastructure.Validators
{
    /// <summary>
    /// The [Required] marks of the command.
    /// </summary>
    public class AddEditProjectsCommandValidator : AbstractValidator<AddEditProjectsCommand>
    {
        public AddEditProjectsCommandValidator()
        {
            // NotNull rejects only null, while NotEmpty also rejects default values and blank
            // strings.
            RuleFor(c => c.SAP_Kundennummer).NotNull();
            RuleFor(c => c.Company).NotEmpty();
            RuleFor(c => c.Man_PLZ).NotNull();
        }
    }
}

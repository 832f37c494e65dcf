/*
 * Validates the organisation add or edit command with a single rule on its name.
 */
using FluentValidation;
using Processcostv3.Application.Features.VkOrg.Commands.AddEdit;

namespace Processcostv3.Client.Infrastructure.Validators
{
    /// <summary>
    /// The [Required] mark of the command.
    /// </summary>
    public class AddEditVkOrgCommandsValidator : AbstractValidator<AddEditVkOrgCommands>
    {
        public AddEditVkOrgCommandsValidator()
        {
            // NotEmpty fails on null, an empty string or whitespace only, so a name made only of
            // spaces is rejected.
            RuleFor(c => c.vkOrgName).NotEmpty();
        }
    }
}

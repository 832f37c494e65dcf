// Stand-in for the Blazored.FluentValidation package, which no registry here serves: a component
// placed in an EditForm that hands the form's validation to the FluentValidation validator
// (IValidator<TModel>) registered for the model's type.
using System;
using System.Linq;
using FluentValidation;
using FluentValidation.Internal;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;

namespace Blazored.FluentValidation
{
    public class FluentValidationValidator : ComponentBase
    {
        [Inject] private IServiceProvider ServiceProvider { get; set; }

        [CascadingParameter] private EditContext CurrentEditContext { get; set; }

        private ValidationMessageStore _messages;

        protected override void OnInitialized()
        {
            _messages = new ValidationMessageStore(CurrentEditContext);
            CurrentEditContext.OnValidationRequested += (sender, args) => ValidateModel(null);
            CurrentEditContext.OnFieldChanged += (sender, args) => ValidateField(args.FieldIdentifier);
        }

        /// <summary>
        /// Validates the whole model with the given options, fills the form's messages and tells
        /// whether the model is valid.
        /// </summary>
        public bool Validate(Action<ValidationStrategy<object>> options)
        {
            return ValidateModel(options);
        }

        private bool ValidateModel(Action<ValidationStrategy<object>> options)
        {
            var model = CurrentEditContext.Model;
            var validator = GetValidator(model);
            _messages.Clear();
            if (validator == null)
            {
                CurrentEditContext.NotifyValidationStateChanged();
                return true;
            }
            var context = options == null
                ? new ValidationContext<object>(model)
                : ValidationContext<object>.CreateWithOptions(model, options);
            var result = validator.Validate(context);
            foreach (var failure in result.Errors)
            {
                // Every failure's PropertyName is used as a field of the root model, so a nested
                // path is not mapped onto the nested object as the library does.
                _messages.Add(CurrentEditContext.Field(failure.PropertyName), failure.ErrorMessage);
            }
            CurrentEditContext.NotifyValidationStateChanged();
            return result.IsValid;
        }

        private void ValidateField(FieldIdentifier field)
        {
            var model = CurrentEditContext.Model;
            var validator = GetValidator(model);
            if (validator == null || !ReferenceEquals(field.Model, model))
            {
                return;
            }
            // The stub runs all of the model's rules and keeps only this field's failures, while
            // the library runs only that property's rules.
            var result = validator.Validate(new ValidationContext<object>(model));
            _messages.Clear(field);
            foreach (var failure in result.Errors.Where(f => f.PropertyName == field.FieldName))
            {
                _messages.Add(field, failure.ErrorMessage);
            }
            CurrentEditContext.NotifyValidationStateChanged();
        }

        private IValidator GetValidator(object model)
        {
            return (IValidator)ServiceProvider.GetService(typeof(IValidator<>).MakeGenericType(model.GetType()));
        }
    }
}

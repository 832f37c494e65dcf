/*
 * Renders an add-or-edit dialog for a project record entirely in C# through RenderTreeBuilder
 * calls. BuildRenderTree wraps everything in an EditForm over AddEditProjectModel. The builder
 * methods below each produce one region: title, customer fields, hourly-rate table and three
 * expandable detail tables. Each input is wired as a Value plus ValueChanged pair that writes into
 * the model or hands the value to a handler such as HandleInputOne. Because the callbacks are
 * created with this component as receiver, each change re-renders the dialog and recomputes
 * derived cells. Id 0 selects add mode; any other Id selects update mode.
 */
using AutoMapper;
using Blazored.FluentValidation;
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using MudBlazor.Utilities;
using MudBlazor;
using Processcostv3.Application.Features.Branche.Queries.GetALLN1;
using Processcostv3.Application.Features.Produktkategorie.Queries.GetAll;
using Processcostv3.Application.Features.SubBranche.Queries.GetAll;
using Processcostv3.Domain.Enums;
using Microsoft.AspNetCore.Authorization;
using Processcostv3.Shared;
using Processcostv3.Client.Infrastructure.Extensions;
using System.ComponentModel.DataAnnotations;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Processcostv3.Client.Pages.Catalog;

[Authorize]
public partial class AddEditProjectsModal : ComponentBase
{
    /// <summary>
    /// The icon constants hold raw SVG element markup, passed as Icon or AdornmentIcon strings that
    /// MudBlazor renders as the inner content of an svg element; AddProjectIcon or
    /// UpdateProjectIcon is chosen by whether the model's Id is 0.
    /// </summary>
    private const string AddProjectIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M19 13h-6v6h-2v-6H5v-2h6V5h2v6h6v2z\"/>";
    private const string UpdateProjectIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\" x=\"0\"/></g><g><g><g><path d=\"M21,10.12h-6.78l2.74-2.82c-2.73-2.7-7.15-2.8-9.88-0.1c-2.73,2.71-2.73,7.08,0,9.79s7.15,2.71,9.88,0 C18.32,15.65,19,14.08,19,12.1h2c0,1.98-0.88,4.55-2.64,6.29c-3.51,3.48-9.21,3.48-12.72,0c-3.5-3.47-3.53-9.11-0.02-12.58 s9.14-3.47,12.65,0L21,3V10.12z M12.5,8v4.25l3.5,2.08l-0.72,1.21L11,13V8H12.5z\"/></g></g></g>";
    private const string CompanyIcon = "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M12,3L1,11.4l1.21,1.59L4,11.62V21h16v-9.38l1.79,1.36L23,11.4L12,3z M8,15c-0.55,0-1-0.45-1-1c0-0.55,0.45-1,1-1 s1,0.45,1,1C9,14.55,8.55,15,8,15z M12,15c-0.55,0-1-0.45-1-1c0-0.55,0.45-1,1-1s1,0.45,1,1C13,14.55,12.55,15,12,15z M16,15 c-0.55,0-1-0.45-1-1c0-0.55,0.45-1,1-1s1,0.45,1,1C17,14.55,16.55,15,16,15z\"/>";
    private const string PostalCodeIcon = "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><path d=\"M20.5,10L21,8h-4l1-4h-2l-1,4h-4l1-4h-2L9,8H5l-0.5,2h4l-1,4h-4L3,16h4l-1,4h2l1-4h4l-1,4h2l1-4h4l0.5-2h-4l1-4H20.5z M13.5,14h-4l1-4h4L13.5,14z\"/></g>";
    private const string CompanySizeIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M16 11c1.66 0 2.99-1.34 2.99-3S17.66 5 16 5c-1.66 0-3 1.34-3 3s1.34 3 3 3zm-8 0c1.66 0 2.99-1.34 2.99-3S9.66 5 8 5C6.34 5 5 6.34 5 8s1.34 3 3 3zm0 2c-2.33 0-7 1.17-7 3.5V19h14v-2.5c0-2.33-4.67-3.5-7-3.5zm8 0c-.29 0-.62.02-.97.05 1.16.84 1.97 1.97 1.97 3.45V19h6v-2.5c0-2.33-4.67-3.5-7-3.5z\"/>";
    /// <summary>
    /// One table row of divider-styled cells. BuildSubProcessTable inserts it with AddMarkupContent
    /// between step groups, so it goes out as raw HTML and is not diffed cell by cell.
    /// </summary>
    private const string DividerRow = "<tr><td class=\"dividerBarColor\"></td><td class=\"dividerBarColor\"></td><td class=\"dividerBarColor\"></td><td class=\"dividerBarColor\"></td><td class=\"dividerBarColor\"></td><td class=\"dividerBarColor\"></td><td class=\"dividerBarColor\"></td><td class=\"dividerBarColor\"></td></tr>";

    /// <summary>
    /// Sequence numbers in every builder call are hard-coded literals so Blazor's diff can match
    /// frames between renders; when editing, keep them literal and never compute them from a loop
    /// counter.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<EditForm>(0);
        // Model makes the EditForm build its EditContext over AddEditProjectModel, the same object
        // that the field callbacks below write into and that the validator checks.
        builder.AddAttribute(1, "Model", AddEditProjectModel);
        // SaveAsync runs only when validation of the EditContext succeeds; an invalid submit does
        // not call it.
        builder.AddAttribute(2, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, SaveAsync));
        // The EditContext argument of this child content is not used; the fragment only places the
        // validator and the dialog.
        builder.AddAttribute(3, "ChildContent", (RenderFragment<EditContext>)(context => form =>
        {
            form.OpenComponent<FluentValidationValidator>(4);
            // Blazor fills a component reference only after that component has rendered, so
            // _fluentValidationValidator is still null during the first render pass and can't be
            // relied on before it finishes.
            form.AddComponentReferenceCapture(5, reference => _fluentValidationValidator = (FluentValidationValidator)reference);
            form.CloseComponent();
            // The dialog's three slots are filled by separate builder methods; each slot is
            // rendered with its own builder, so its sequence numbers start again at 0.
            form.OpenComponent<MudDialog>(6);
            form.AddAttribute(7, "TitleContent", (RenderFragment)BuildTitleContent);
            form.AddAttribute(8, "DialogContent", (RenderFragment)BuildDialogContent);
            form.AddAttribute(9, "DialogActions", (RenderFragment)BuildDialogActions);
            form.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The localizer indexer returns a LocalizedString, which converts implicitly to its Value
    /// string; every visible label below goes through this helper, so the strings passed in act as
    /// resource keys.
    /// </summary>
    private string Localized(string key) => _localizer[key];

    private void BuildTitleContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudText>(0);
        builder.AddAttribute(1, "Typo", Typo.h6);
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(title =>
        {
            title.OpenComponent<MudIcon>(3);
            // Id 0 means the project has not been saved yet, so the add icon and title appear; any
            // other Id is treated as an existing record.
            title.AddAttribute(4, "Icon", AddEditProjectModel.Id == 0 ? AddProjectIcon : UpdateProjectIcon);
            title.AddAttribute(5, "Class", "mr-3 mb-n1");
            title.CloseComponent();
            title.AddMarkupContent(6, " ");
            if (AddEditProjectModel.Id == 0)
            {
                title.AddContent(7, Localized("Add Project"));
            }
            else
            {
                title.AddContent(8, Localized("Update Project"));
                // For Id 42 the title reads the localized Update Project text followed by (ID:
                // 42); the ID label and parentheses are not localized.
                title.AddContent(9, " (ID: ");
                title.AddContent(10, AddEditProjectModel.Id);
                title.AddContent(11, ")");
            }
        }));
        builder.CloseComponent();
    }

    private void BuildDialogContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudGrid>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(grid =>
        {
            // MudGrid divides a row into twelve columns: the two md 6 items sit side by side from
            // the medium breakpoint up, while xs 12 stacks them on narrow screens; the detail
            // panels take the full width at every size.
            AddGridItem(grid, 6, BuildProjectColumn);
            AddGridItem(grid, 6, BuildHourlyRateColumn);
            AddGridItem(grid, 12, BuildDetailPanels);
        }));
        builder.CloseComponent();
    }

    private void BuildDialogActions(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudButton>(0);
        builder.AddAttribute(1, "DropShadow", false);
        builder.AddAttribute(2, "Variant", Variant.Filled);
        // MudButton defaults to a plain button type, so this click only calls Cancel and neither
        // submits the form nor runs validation.
        builder.AddAttribute(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
        builder.AddAttribute(4, "ChildContent", (RenderFragment)(text => text.AddContent(5, Localized("Cancel"))));
        builder.CloseComponent();

        // The mode is read once, so the colour and the label of the submit button agree on it.
        var isUpdate = AddEditProjectModel.Id != 0;
        builder.OpenComponent<MudButton>(6);
        builder.AddAttribute(7, "DropShadow", false);
        builder.AddAttribute(8, "Variant", Variant.Filled);
        // As a submit button it triggers the EditForm's validation, and SaveAsync follows only if
        // that passes.
        builder.AddAttribute(9, "ButtonType", ButtonType.Submit);
        // The button stays disabled while Validated is false, so no submit can start until that
        // flag is set.
        builder.AddAttribute(10, "Disabled", !Validated);
        builder.AddAttribute(11, "Color", isUpdate ? Color.Secondary : Color.Success);
        builder.AddAttribute(12, "ChildContent", (RenderFragment)(text => text.AddContent(13, Localized(isUpdate ? "Update" : "Save"))));
        builder.CloseComponent();
    }

    /// <summary>
    /// Wraps content in a MudItem that spans all twelve columns on extra-small screens and md
    /// columns from the medium breakpoint; BuildDialogContent and the Branche select use it.
    /// </summary>
    private static void AddGridItem(RenderTreeBuilder builder, int md, RenderFragment content)
    {
        builder.OpenComponent<MudItem>(0);
        builder.AddAttribute(1, "xs", 12);
        builder.AddAttribute(2, "md", md);
        builder.AddAttribute(3, "ChildContent", content);
        builder.CloseComponent();
    }

    /// <summary>
    /// A horizontal MudStack, which lays the fields of one form row side by side.
    /// </summary>
    private static void AddRowStack(RenderTreeBuilder builder, RenderFragment content)
    {
        builder.OpenComponent<MudStack>(0);
        builder.AddAttribute(1, "Row", true);
        builder.AddAttribute(2, "ChildContent", content);
        builder.CloseComponent();
    }

    /// <summary>
    /// A centred h4 heading on a flat paper; the key is localized, so callers pass resource keys
    /// such as Kunde or Stundensatz.
    /// </summary>
    private void AddSectionTitle(RenderTreeBuilder builder, string key)
    {
        builder.OpenComponent<MudPaper>(0);
        builder.AddAttribute(1, "Elevation", 0);
        builder.AddAttribute(2, "Class", "PaperClass");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(paper =>
        {
            paper.OpenComponent<MudText>(4);
            paper.AddAttribute(5, "Typo", Typo.h4);
            paper.AddAttribute(6, "Align", Align.Center);
            paper.AddAttribute(7, "ChildContent", (RenderFragment)(text => text.AddContent(8, Localized(key))));
            paper.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The left dialog column: the Kunde heading above a flat paper that holds the fields from
    /// BuildProjectFields.
    /// </summary>
    private void BuildProjectColumn(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(0);
        builder.AddAttribute(1, "Class", "MudStackClass");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(stack =>
        {
            AddSectionTitle(stack, "Kunde");
            stack.OpenComponent<MudPaper>(3);
            stack.AddAttribute(4, "Elevation", 0);
            stack.AddAttribute(5, "ChildContent", (RenderFragment)BuildProjectFields);
            stack.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds the project's master fields top to bottom: customer number, company and postal code,
    /// company size and product category, SubBranche with its dependent Branche, then the order and
    /// classification inputs below a divider.
    /// </summary>
    private void BuildProjectFields(RenderTreeBuilder builder)
    {
        // The customer number is a nullable int, so the field may stay empty; spin buttons are
        // hidden and each change writes straight into SAP_Kundennummer.
        builder.OpenComponent<MudNumericField<int?>>(0);
        builder.AddAttribute(1, "MaxLength", 10);
        builder.AddAttribute(2, "HideSpinButtons", true);
        builder.AddAttribute(3, "Label", Localized("SAP_Kundennummer"));
        builder.AddAttribute(4, "Margin", Margin.Dense);
        builder.AddAttribute(5, "Variant", Variant.Outlined);
        // For gives MudBlazor the model property so validation messages from the EditContext
        // attach to this field; it must name the same property that Value and ValueChanged use.
        builder.AddAttribute(6, "For", (Expression<Func<int?>>)(() => AddEditProjectModel.SAP_Kundennummer));
        builder.AddAttribute(7, "Value", AddEditProjectModel.SAP_Kundennummer);
        builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => AddEditProjectModel.SAP_Kundennummer = value));
        builder.CloseComponent();

        AddRowStack(builder, row =>
        {
            // Firma serves as the label and placeholder key and, with the T_ prefix, as the
            // helper-text key T_Firma.
            AddLabeledTextField(row, "Firma", CompanyIcon, () => AddEditProjectModel.Company, AddEditProjectModel.Company, value => AddEditProjectModel.Company = value);
            // Unlike the AddLabeledTextField fields, this inline field sets no placeholder or
            // helper text; the typed input is parsed into the nullable int Man_PLZ.
            row.OpenComponent<MudTextField<int?>>(20);
            row.AddAttribute(21, "Adornment", Adornment.Start);
            row.AddAttribute(22, "AdornmentIcon", PostalCodeIcon);
            row.AddAttribute(23, "Margin", Margin.Dense);
            row.AddAttribute(24, "Variant", Variant.Outlined);
            row.AddAttribute(25, "For", (Expression<Func<int?>>)(() => AddEditProjectModel.Man_PLZ));
            row.AddAttribute(26, "Label", Localized("PLZ"));
            row.AddAttribute(27, "Value", AddEditProjectModel.Man_PLZ);
            row.AddAttribute(28, "ValueChanged", EventCallback.Factory.Create<int?>(this, value => AddEditProjectModel.Man_PLZ = value));
            row.CloseComponent();
        });

        AddRowStack(builder, row =>
        {
            AddLabeledTextField(row, "Unternehmensgroesse", CompanySizeIcon, () => AddEditProjectModel.Man_Unternehmensgroesse, AddEditProjectModel.Man_Unternehmensgroesse, value => AddEditProjectModel.Man_Unternehmensgroesse = value);
            // 0 stands for no choice here: AddIdSelect adds a disabled placeholder option with
            // value 0, so a ProduktkategorieId of 0 shows Select Product category.
            AddIdSelect(row, "Produktkategorie", AddEditProjectModel.ProduktkategorieId, value => AddEditProjectModel.ProduktkategorieId = value,
                "Select Product category", _produktKategorie, item => item.Id, item => item.KategorieName);
        });

        AddRowStack(builder, row =>
        {
            // Both writes happen in one callback, so the re-render after it sees the new
            // SubBrancheId together with BrancheId 0, and a shown Branche select opens on its
            // placeholder.
            AddIdSelect(row, "SubBranche", AddEditProjectModel.SubBrancheId, value => { AddEditProjectModel.SubBrancheId = value; AddEditProjectModel.BrancheId = 0; },
                "Select SubBranche", _subBranches, item => item.Id, item => item.SubBrancheName);
            // The Branche select appears only after a SubBranche is chosen and at least one
            // Branche belongs to it. A change of the SubBranche clears BrancheId, so no Branche of
            // the earlier SubBranche is kept.
            if (AddEditProjectModel.SubBrancheId != 0 && _branches.Any(p => p.SubBrancheId == AddEditProjectModel.SubBrancheId))
            {
                // The Where is deferred: it is enumerated only when the select builds its options
                // and reads SubBrancheId at that moment. The select sits in an md 6 grid item
                // inside the row.
                AddGridItem(row, 6, cell => AddIdSelect(cell, "Branche", AddEditProjectModel.BrancheId, value => AddEditProjectModel.BrancheId = value,
                    "Select Branche", _branches.Where(branch => branch.SubBrancheId == AddEditProjectModel.SubBrancheId), branch => branch.Id, branch => branch.BrancheName));
            }
        });

        // A middle divider with vertical margin separates the fields above from the order and
        // classification fields below.
        builder.OpenComponent<MudDivider>(10);
        builder.AddAttribute(11, "DividerType", DividerType.Middle);
        builder.AddAttribute(12, "Class", "my-6");
        builder.CloseComponent();

        AddRowStack(builder, row =>
        {
            AddLabeledTextField(row, "Bestellung", null, () => AddEditProjectModel.Manuell_Bestellung, AddEditProjectModel.Manuell_Bestellung, value => AddEditProjectModel.Manuell_Bestellung = value);
            // manPerBes is the label key; every value of the Manuell_PeriodeBestellung enum type
            // becomes an option.
            AddEnumSelect(row, "manPerBes", AddEditProjectModel.Manuell_PeriodeBestellung, value => AddEditProjectModel.Manuell_PeriodeBestellung = value);
        });

        // Unlike the other selects, a classification change goes to HandleSelectionChange, not to
        // a plain setter. Manuell_Klassifizierung is also the third argument of
        // GetDetailsNEEMDIValue in every sub-process row, so those cells are rebuilt on the
        // re-render that follows.
        AddRowStack(builder, row => AddEnumSelect(row, "Manuell_Klassifizierung", AddEditProjectModel.Manuell_Klassifizierung, HandleSelectionChange));

        // Purchase volume and special procurement each sit alone in their own row, each with the
        // key as label and placeholder and T_ plus the key as helper text.
        AddRowStack(builder, row => AddLabeledTextField(row, "Manuell_Einkaufsvolumen", null, () => AddEditProjectModel.Manuell_Einkaufsvolumen, AddEditProjectModel.Manuell_Einkaufsvolumen, value => AddEditProjectModel.Manuell_Einkaufsvolumen = value));

        AddRowStack(builder, row => AddLabeledTextField(row, "Manuell_Sonderbeschaffung", null, () => AddEditProjectModel.Manuell_Sonderbeschaffung, AddEditProjectModel.Manuell_Sonderbeschaffung, value => AddEditProjectModel.Manuell_Sonderbeschaffung = value));
    }

    /// <summary>
    /// Builds an outlined text field for a model property of any type T, with the key as label and
    /// placeholder and T_ plus the key as helper text shown only on focus. When no icon is given,
    /// sequence numbers 1 and 2 are skipped, so the other attributes keep their fixed numbers.
    /// </summary>
    private void AddLabeledTextField<T>(RenderTreeBuilder builder, string key, string? adornmentIcon, Expression<Func<T>> field, T value, Action<T> setValue)
    {
        builder.OpenComponent<MudTextField<T>>(0);
        if (adornmentIcon != null)
        {
            builder.AddAttribute(1, "Adornment", Adornment.Start);
            builder.AddAttribute(2, "AdornmentIcon", adornmentIcon);
        }
        builder.AddAttribute(3, "Placeholder", Localized(key));
        builder.AddAttribute(4, "HelperText", Localized("T_" + key));
        builder.AddAttribute(5, "HelperTextOnFocus", true);
        builder.AddAttribute(6, "Margin", Margin.Dense);
        builder.AddAttribute(7, "Variant", Variant.Outlined);
        builder.AddAttribute(8, "For", field);
        builder.AddAttribute(9, "Label", Localized(key));
        builder.AddAttribute(10, "Value", value);
        builder.AddAttribute(11, "ValueChanged", EventCallback.Factory.Create<T>(this, setValue));
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds a select over int ids in which 0 is reserved for no choice. The first option is a
    /// disabled placeholder with value 0: it shows when the model value is 0 but can't be picked.
    /// Each item then adds an option with getId as its value and getName, localized, as its text;
    /// the placeholder text itself is not localized. An item with id 0 would share the
    /// placeholder's value.
    /// </summary>
    private void AddIdSelect<TItem>(RenderTreeBuilder builder, string labelKey, int value, Action<int> setValue, string placeholder,
        IEnumerable<TItem> items, Func<TItem, int> getId, Func<TItem, string> getName)
    {
        builder.OpenComponent<MudSelect<int>>(0);
        builder.AddAttribute(1, "Margin", Margin.Dense);
        builder.AddAttribute(2, "Variant", Variant.Outlined);
        builder.AddAttribute(3, "Label", Localized(labelKey));
        builder.AddAttribute(4, "AnchorOrigin", Origin.BottomCenter);
        builder.AddAttribute(5, "Value", value);
        builder.AddAttribute(6, "ValueChanged", EventCallback.Factory.Create<int>(this, setValue));
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(options =>
        {
            options.OpenComponent<MudSelectItem<int>>(8);
            options.AddAttribute(9, "Value", 0);
            options.AddAttribute(10, "Disabled", true);
            options.AddAttribute(11, "ChildContent", (RenderFragment)(text => text.AddContent(12, placeholder)));
            options.CloseComponent();
            // items is enumerated each time the options render, so a deferred query such as the
            // Branche filter runs again on every render.
            foreach (var item in items)
            {
                options.OpenComponent<MudSelectItem<int>>(13);
                options.AddAttribute(14, "Value", getId(item));
                // The foreach variable is a fresh variable on each pass, so each option's text
                // lambda captures its own item, not the last one.
                options.AddAttribute(15, "ChildContent", (RenderFragment)(text => text.AddContent(16, Localized(getName(item)))));
                options.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Builds a select over every defined value of TEnum. Enum.GetValues returns them sorted by
    /// underlying numeric value, which can differ from declaration order. Option text is
    /// GetDisplayText of the value, then localized. There is no placeholder, so a value that is not
    /// a defined member has no matching option.
    /// </summary>
    private void AddEnumSelect<TEnum>(RenderTreeBuilder builder, string labelKey, TEnum value, Action<TEnum> onChanged) where TEnum : struct, Enum
    {
        builder.OpenComponent<MudSelect<TEnum>>(0);
        builder.AddAttribute(1, "Value", value);
        builder.AddAttribute(2, "ValueChanged", EventCallback.Factory.Create<TEnum>(this, onChanged));
        builder.AddAttribute(3, "Margin", Margin.Dense);
        builder.AddAttribute(4, "Variant", Variant.Outlined);
        builder.AddAttribute(5, "Label", Localized(labelKey));
        builder.AddAttribute(6, "AnchorOrigin", Origin.BottomCenter);
        builder.AddAttribute(7, "ChildContent", (RenderFragment)(options =>
        {
            foreach (var item in Enum.GetValues<TEnum>())
            {
                options.OpenComponent<MudSelectItem<TEnum>>(8);
                options.AddAttribute(9, "Value", item);
                options.AddAttribute(10, "ChildContent", (RenderFragment)(text => text.AddContent(11, Localized(GetDisplayText(item)))));
                options.CloseComponent();
            }
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// The right dialog column: the Stundensatz heading over a dense, bordered, striped table from
    /// BuildHourlyRateTable.
    /// </summary>
    private void BuildHourlyRateColumn(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudStack>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(stack =>
        {
            AddSectionTitle(stack, "Stundensatz");
            stack.OpenComponent<MudPaper>(2);
            stack.AddAttribute(3, "Elevation", 0);
            stack.AddAttribute(4, "ChildContent", (RenderFragment)(paper =>
            {
                paper.OpenComponent<MudSimpleTable>(5);
                paper.AddAttribute(6, "Dense", true);
                paper.AddAttribute(7, "Hover", true);
                paper.AddAttribute(8, "Bordered", true);
                paper.AddAttribute(9, "Striped", true);
                paper.AddAttribute(10, "Elevation", 0);
                paper.AddAttribute(11, "ChildContent", (RenderFragment)BuildHourlyRateTable);
                paper.CloseComponent();
            }));
            stack.CloseComponent();
        }));
        builder.CloseComponent();
    }

    private void BuildHourlyRateTable(RenderTreeBuilder builder)
    {
        // The four header cells line up with the four cells that each AddHourlyRateRow writes:
        // stage label, employee group, editable rate and default value.
        builder.OpenElement(0, "thead");
        builder.OpenElement(1, "tr");
        AddHeaderCell(builder, "hourlyRateBezeichnung");
        AddHeaderCell(builder, "hourlyRateMitarbeiter");
        AddHeaderCell(builder, "hourlyRateManEntry");
        AddHeaderCell(builder, "hourlyRateDefaultValue");
        builder.CloseElement();
        builder.CloseElement();
        builder.OpenElement(2, "tbody");
        // Each of the five parts gets one row whose edits go to its own HandleInput method, not
        // straight to TeilManValue; only part 1 passes an element id, PartMan1.
        AddHourlyRateRow(builder, 1, "employee_other", AddEditProjectModel.TeilManValue1, () => AddEditProjectModel.TeilManValue1, HandleInputOne, "PartMan1");
        AddHourlyRateRow(builder, 2, "employee_purchase", AddEditProjectModel.TeilManValue2, () => AddEditProjectModel.TeilManValue2, HandleInputTwo, null);
        AddHourlyRateRow(builder, 3, "employee_purchase", AddEditProjectModel.TeilManValue3, () => AddEditProjectModel.TeilManValue3, HandleInputThree, null);
        AddHourlyRateRow(builder, 4, "employee_log", AddEditProjectModel.TeilManValue4, () => AddEditProjectModel.TeilManValue4, HandleInputFour, null);
        AddHourlyRateRow(builder, 5, "employee_accountant", AddEditProjectModel.TeilManValue5, () => AddEditProjectModel.TeilManValue5, HandleInputFive, null);
        builder.CloseElement();
    }

    /// <summary>
    /// A row holds the stage label, the employee group, an editable rate, and a last column with
    /// the default for that part from GetTeilDefValue.
    /// </summary>
    private void AddHourlyRateRow(RenderTreeBuilder builder, int part, string employeeKey, decimal value, Expression<Func<decimal>> field, Action<decimal> onChanged, string? inputId)
    {
        builder.OpenElement(0, "tr");
        builder.OpenElement(1, "th");
        builder.AddAttribute(2, "class", "tablebordered");
        // The stage label key is built from the part number, so part 3 gives sup-process3; the
        // detail tables below use the same key pattern.
        builder.AddContent(3, Localized("sup-process" + part));
        builder.CloseElement();
        builder.OpenElement(4, "th");
        builder.AddAttribute(5, "class", "tablebordered");
        builder.AddContent(6, Localized(employeeKey));
        builder.CloseElement();
        builder.OpenElement(7, "th");
        builder.AddAttribute(8, "class", "tablebordered");
        // The editable rate is a non-nullable decimal with format N2, so 25 shows with two
        // decimals, as 25.00 in the current culture's notation.
        builder.OpenComponent<MudNumericField<decimal>>(9);
        builder.AddAttribute(10, "ValueChanged", EventCallback.Factory.Create<decimal>(this, onChanged));
        builder.AddAttribute(11, "Value", value);
        builder.AddAttribute(12, "HideSpinButtons", true);
        builder.AddAttribute(13, "Format", "N2");
        builder.AddAttribute(14, "Class", "mudtextfieldnolabel");
        builder.AddAttribute(15, "Margin", Margin.Dense);
        builder.AddAttribute(16, "Variant", Variant.Text);
        builder.AddAttribute(17, "For", field);
        // The id attribute is added only when inputId is given; without it, sequence 18 is simply
        // skipped.
        if (inputId != null)
        {
            builder.AddAttribute(18, "id", inputId);
        }
        builder.CloseComponent();
        builder.CloseElement();
        builder.OpenElement(19, "th");
        // The default column is plain text from GetTeilDefValue for this part, in a th without the
        // tablebordered class used on the other three cells.
        builder.AddContent(20, GetTeilDefValue(part));
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Three collapsible panels, each wrapping one table: sub-process details, storage and
    /// provision; only the storage table has bordered set to true.
    /// </summary>
    private void BuildDetailPanels(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MudExpansionPanels>(0);
        builder.AddAttribute(1, "Class", "mudexpansionsBG");
        builder.AddAttribute(2, "ChildContent", (RenderFragment)(panels =>
        {
            AddExpansionPanel(panels, "Details (Teilprozesse)", false, BuildSubProcessTable);
            AddExpansionPanel(panels, "Lagerung", true, BuildStorageTable);
            AddExpansionPanel(panels, "Bereitstellung", false, BuildProvisionTable);
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Shared panel frame: the title key is localized, and the table fragment goes into a dense,
    /// striped MudSimpleTable that scrolls sideways and lets long words break anywhere, so wide
    /// tables don't widen the dialog.
    /// </summary>
    private void AddExpansionPanel(RenderTreeBuilder builder, string titleKey, bool bordered, RenderFragment table)
    {
        builder.OpenComponent<MudExpansionPanel>(0);
        builder.AddAttribute(1, "TitleContent", (RenderFragment)(title => title.AddContent(2, Localized(titleKey))));
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(panel =>
        {
            panel.OpenComponent<MudSimpleTable>(4);
            panel.AddAttribute(5, "Dense", true);
            panel.AddAttribute(6, "Hover", true);
            panel.AddAttribute(7, "Bordered", bordered);
            panel.AddAttribute(8, "Striped", true);
            panel.AddAttribute(9, "style", "overflow-x:auto;overflow-wrap: anywhere;");
            panel.AddAttribute(10, "Class", "table table-sm");
            panel.AddAttribute(11, "ChildContent", table);
            panel.CloseComponent();
        }));
        builder.CloseComponent();
    }

    /// <summary>
    /// Writes one th whose text is the localized key. Each optional attribute is emitted only when
    /// its argument is not null, and spans are strings because they go straight into HTML
    /// attributes. Callers name only the arguments they need, such as rowspan 2 with style width:7%
    /// for a narrow column.
    /// </summary>
    private void AddHeaderCell(RenderTreeBuilder builder, string key, string? rowspan = null, string? colspan = null, string? id = null, string? cssClass = null, string? style = null)
    {
        builder.OpenElement(0, "th");
        if (rowspan != null)
        {
            builder.AddAttribute(1, "rowspan", rowspan);
        }
        if (colspan != null)
        {
            builder.AddAttribute(2, "colspan", colspan);
        }
        if (id != null)
        {
            builder.AddAttribute(3, "id", id);
        }
        if (cssClass != null)
        {
            builder.AddAttribute(4, "class", cssClass);
        }
        if (style != null)
        {
            builder.AddAttribute(5, "style", style);
        }
        builder.AddContent(6, Localized(key));
        builder.CloseElement();
    }

    /// <summary>
    /// A plain td whose text is the localized key; step names and long descriptions double as
    /// resource keys through it.
    /// </summary>
    private void AddLocalizedCell(RenderTreeBuilder builder, string key)
    {
        builder.OpenElement(0, "td");
        builder.AddContent(1, Localized(key));
        builder.CloseElement();
    }

    /// <summary>
    /// Starts a group with a row that holds a single td spanning rowspan rows, this row included;
    /// the step rows after it fill the remaining columns beside that cell. The rowspan must equal
    /// the step count plus one: Bedarfsanforderung has five steps and passes 6, so adding or
    /// removing a step means changing this number too.
    /// </summary>
    private void AddGroupRow(RenderTreeBuilder builder, string key, string rowspan)
    {
        builder.OpenElement(0, "tr");
        builder.OpenElement(1, "td");
        builder.AddAttribute(2, "rowspan", rowspan);
        builder.AddContent(3, Localized(key));
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Nullable decimal input for the detail tables: an empty field stays null in the model, and
    /// values show with N2. No Label is set, because the column header names the value.
    /// </summary>
    private void AddNumericField(RenderTreeBuilder builder, Expression<Func<decimal?>> field, decimal? value, Action<decimal?> setValue)
    {
        builder.OpenComponent<MudNumericField<decimal?>>(0);
        builder.AddAttribute(1, "HideSpinButtons", true);
        builder.AddAttribute(2, "Format", "N2");
        builder.AddAttribute(3, "Class", "mudtextfieldnolabel");
        builder.AddAttribute(4, "Margin", Margin.Dense);
        builder.AddAttribute(5, "Variant", Variant.Text);
        builder.AddAttribute(6, "For", field);
        builder.AddAttribute(7, "Value", value);
        builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<decimal?>(this, setValue));
        builder.CloseComponent();
    }

    /// <summary>
    /// Maps a part number to its TeilManValue. Parts 1 to 4 match their own property; every other
    /// number, 5 but also 0 or 6, falls through to TeilManValue5.
    /// </summary>
    private decimal GetTeilManValue(int part) => part switch
    {
        1 => AddEditProjectModel.TeilManValue1,
        2 => AddEditProjectModel.TeilManValue2,
        3 => AddEditProjectModel.TeilManValue3,
        4 => AddEditProjectModel.TeilManValue4,
        _ => AddEditProjectModel.TeilManValue5
    };

    /// <summary>
    /// Read-only cell that shows the hourly value GetHourlyValue works out from the part and its
    /// TeilManValue.
    /// </summary>
    private void AddHourlyRateCell(RenderTreeBuilder builder, int part)
    {
        builder.OpenElement(0, "td");
        builder.AddAttribute(1, "class", "idisabled");
        // For part 2 the cell shows GetHourlyValue(2, TeilManValue2), recomputed on every render
        // and never stored in the model.
        builder.AddContent(2, GetHourlyValue(part, GetTeilManValue(part)));
        builder.CloseElement();
    }

    /// <summary>
    /// Detail table for all five parts: a two-level header, then for each part a group row and its
    /// step rows, with a divider row after every group except the last, Rechnung. The top header
    /// row has three headings that span both header rows, followed by two headings that each span
    /// two columns.
    /// </summary>
    private void BuildSubProcessTable(RenderTreeBuilder builder)
    {
        // Inline left border added to headings that begin a new column block; !important lets it
        // win over the table's own border rules.
        const string borderLeft = "border-left:2px solid #dee2e6!important;";

        builder.OpenElement(0, "thead");
        builder.AddAttribute(1, "class", "thead-light");
        builder.OpenElement(2, "tr");
        AddHeaderCell(builder, "Bezeichnug Teilprozess", rowspan: "2", colspan: "1");
        AddHeaderCell(builder, "Teilprozess", rowspan: "2", colspan: "1", style: "width:7%");
        AddHeaderCell(builder, "Prozessschritt", rowspan: "2", colspan: "1");
        AddHeaderCell(builder, "Dauer pro Bestellung[min]", rowspan: "1", colspan: "2", id: "DpBSpan", style: "text-align:center;" + borderLeft);
        AddHeaderCell(builder, "Stundensatz Mitarbeiter [€/Std]", rowspan: "1", colspan: "2", style: "text-align:center; " + borderLeft);
        builder.CloseElement();
        builder.OpenElement(3, "tr");
        AddHeaderCell(builder, "manuelle Eingabe (optional)", style: borderLeft);
        // These headings get hiddenClassification or showClassification from hideNE, hideEM and
        // hideDI; with hideEM true the class string is em hiddenClassification.
        AddHeaderCell(builder, "nicht einheitlich", cssClass: "ne " + (hideNE ? "hiddenClassification" : "showClassification"));
        AddHeaderCell(builder, "einheitlich manuell", cssClass: "em " + (hideEM ? "hiddenClassification" : "showClassification"));
        AddHeaderCell(builder, "digital", cssClass: "di " + (hideDI ? "hiddenClassification" : "showClassification"));
        AddHeaderCell(builder, "manuelle Eingabe (optional)", style: borderLeft);
        AddHeaderCell(builder, "Stundensatz");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(4, "tbody");

        // Each group key is localized for the spanning cell. The part number passed to its step
        // rows picks both the sup-process label and the hourly value, so rows of one group must
        // share it.
        AddGroupRow(builder, "Bedarfsanforderung und - freigabe", "6");
        AddSubProcessRow(builder, 1, "Bedarfsermittlung",
            () => AddEditProjectModel.DpBBedarfsermittlung, AddEditProjectModel.DpBBedarfsermittlung, value => AddEditProjectModel.DpBBedarfsermittlung = value,
            () => AddEditProjectModel.SmBedarfsermittlung, AddEditProjectModel.SmBedarfsermittlung, value => AddEditProjectModel.SmBedarfsermittlung = value);
        AddSubProcessRow(builder, 1, "Bestandsprüfung",
            () => AddEditProjectModel.DpBBestandspruefung, AddEditProjectModel.DpBBestandspruefung, value => AddEditProjectModel.DpBBestandspruefung = value,
            () => AddEditProjectModel.SmBestandspruefung, AddEditProjectModel.SmBestandspruefung, value => AddEditProjectModel.SmBestandspruefung = value);
        AddSubProcessRow(builder, 1, "Bedarfsanfrage",
            () => AddEditProjectModel.DpBBedarfsanfrage, AddEditProjectModel.DpBBedarfsanfrage, value => AddEditProjectModel.DpBBedarfsanfrage = value,
            () => AddEditProjectModel.SmBedarfsanfrage, AddEditProjectModel.SmBedarfsanfrage, value => AddEditProjectModel.SmBedarfsanfrage = value);
        AddSubProcessRow(builder, 1, "Bedarfsprüfung",
            () => AddEditProjectModel.DpBBedarfspruefung, AddEditProjectModel.DpBBedarfspruefung, value => AddEditProjectModel.DpBBedarfspruefung = value,
            () => AddEditProjectModel.SmBedarfspruefung, AddEditProjectModel.SmBedarfspruefung, value => AddEditProjectModel.SmBedarfspruefung = value);
        AddSubProcessRow(builder, 1, "Bedarfsfreigabe",
            () => AddEditProjectModel.DpBBedarfsfreigabe, AddEditProjectModel.DpBBedarfsfreigabe, value => AddEditProjectModel.DpBBedarfsfreigabe = value,
            () => AddEditProjectModel.SmBedarfsfreigabe, AddEditProjectModel.SmBedarfsfreigabe, value => AddEditProjectModel.SmBedarfsfreigabe = value);
        builder.AddMarkupContent(5, DividerRow);

        AddGroupRow(builder, "Lieferantenauswahl", "7");
        AddSubProcessRow(builder, 2, "Suche Lieferant",
            () => AddEditProjectModel.DpBLieferantenauswahl, AddEditProjectModel.DpBLieferantenauswahl, value => AddEditProjectModel.DpBLieferantenauswahl = value,
            () => AddEditProjectModel.SmLieferantenauswahl, AddEditProjectModel.SmLieferantenauswahl, value => AddEditProjectModel.SmLieferantenauswahl = value);
        AddSubProcessRow(builder, 2, "Anfrage erstellen",
            () => AddEditProjectModel.DpBAnfrage, AddEditProjectModel.DpBAnfrage, value => AddEditProjectModel.DpBAnfrage = value,
            () => AddEditProjectModel.SmAnfrage, AddEditProjectModel.SmAnfrage, value => AddEditProjectModel.SmAnfrage = value);
        AddSubProcessRow(builder, 2, "Angebotsprüfung",
            () => AddEditProjectModel.DpBAngebotspruefung, AddEditProjectModel.DpBAngebotspruefung, value => AddEditProjectModel.DpBAngebotspruefung = value,
            () => AddEditProjectModel.SmAngebotspruefung, AddEditProjectModel.SmAngebotspruefung, value => AddEditProjectModel.SmAngebotspruefung = value);
        AddSubProcessRow(builder, 2, "Angebot verhandeln",
            () => AddEditProjectModel.DpBAngebot, AddEditProjectModel.DpBAngebot, value => AddEditProjectModel.DpBAngebot = value,
            () => AddEditProjectModel.SmAngebot, AddEditProjectModel.SmAngebot, value => AddEditProjectModel.SmAngebot = value);
        AddSubProcessRow(builder, 2, "Lieferantenauswahl",
            () => AddEditProjectModel.DpBLieferantenauswahlZwei, AddEditProjectModel.DpBLieferantenauswahlZwei, value => AddEditProjectModel.DpBLieferantenauswahlZwei = value,
            () => AddEditProjectModel.SmLieferantenauswahlZwei, AddEditProjectModel.SmLieferantenauswahlZwei, value => AddEditProjectModel.SmLieferantenauswahlZwei = value);
        AddSubProcessRow(builder, 2, "Stammdatenpflege",
            () => AddEditProjectModel.DpBStammdatenpflege, AddEditProjectModel.DpBStammdatenpflege, value => AddEditProjectModel.DpBStammdatenpflege = value,
            () => AddEditProjectModel.SmStammdatenpflege, AddEditProjectModel.SmStammdatenpflege, value => AddEditProjectModel.SmStammdatenpflege = value);
        builder.AddMarkupContent(6, DividerRow);

        AddGroupRow(builder, "D_Bestellung", "5");
        AddSubProcessRow(builder, 3, "Best. anlegen",
            () => AddEditProjectModel.DpBBest, AddEditProjectModel.DpBBest, value => AddEditProjectModel.DpBBest = value,
            () => AddEditProjectModel.SmBest, AddEditProjectModel.SmBest, value => AddEditProjectModel.SmBest = value);
        AddSubProcessRow(builder, 3, "Best. versenden",
            () => AddEditProjectModel.DpBBestversenden, AddEditProjectModel.DpBBestversenden, value => AddEditProjectModel.DpBBestversenden = value,
            () => AddEditProjectModel.SmBestversenden, AddEditProjectModel.SmBestversenden, value => AddEditProjectModel.SmBestversenden = value);
        AddSubProcessRow(builder, 3, "Auftragsbestätigung",
            () => AddEditProjectModel.DpBAuftragsbestaetigung, AddEditProjectModel.DpBAuftragsbestaetigung, value => AddEditProjectModel.DpBAuftragsbestaetigung = value,
            () => AddEditProjectModel.SmAuftragsbestaetigung, AddEditProjectModel.SmAuftragsbestaetigung, value => AddEditProjectModel.SmAuftragsbestaetigung = value);
        AddSubProcessRow(builder, 3, "Bestellüberwachung",
            () => AddEditProjectModel.DpBBestellueberwachung, AddEditProjectModel.DpBBestellueberwachung, value => AddEditProjectModel.DpBBestellueberwachung = value,
            () => AddEditProjectModel.SmBestellueberwachung, AddEditProjectModel.SmBestellueberwachung, value => AddEditProjectModel.SmBestellueberwachung = value);
        builder.AddMarkupContent(7, DividerRow);

        AddGroupRow(builder, "Wareneingang", "5");
        AddSubProcessRow(builder, 4, "Warenannahme",
            () => AddEditProjectModel.DpBWarenannahme, AddEditProjectModel.DpBWarenannahme, value => AddEditProjectModel.DpBWarenannahme = value,
            () => AddEditProjectModel.SmWarenannahme, AddEditProjectModel.SmWarenannahme, value => AddEditProjectModel.SmWarenannahme = value);
        AddSubProcessRow(builder, 4, "Ware prüfen",
            () => AddEditProjectModel.DpBWarepruefen, AddEditProjectModel.DpBWarepruefen, value => AddEditProjectModel.DpBWarepruefen = value,
            () => AddEditProjectModel.SmWarepruefen, AddEditProjectModel.SmWarepruefen, value => AddEditProjectModel.SmWarepruefen = value);
        AddSubProcessRow(builder, 4, "Ware verbuchen",
            () => AddEditProjectModel.DpBWareverbuchen, AddEditProjectModel.DpBWareverbuchen, value => AddEditProjectModel.DpBWareverbuchen = value,
            () => AddEditProjectModel.SmWareverbuchen, AddEditProjectModel.SmWareverbuchen, value => AddEditProjectModel.SmWareverbuchen = value);
        AddSubProcessRow(builder, 4, "Ware einlagern/verteilen",
            () => AddEditProjectModel.DpBWareeinver, AddEditProjectModel.DpBWareeinver, value => AddEditProjectModel.DpBWareeinver = value,
            () => AddEditProjectModel.SmWareeinver, AddEditProjectModel.SmWareeinver, value => AddEditProjectModel.SmWareeinver = value);
        builder.AddMarkupContent(8, DividerRow);

        AddGroupRow(builder, "Rechnung", "7");
        AddSubProcessRow(builder, 5, "Rechnungseingang",
            () => AddEditProjectModel.DpBRechnungseingang, AddEditProjectModel.DpBRechnungseingang, value => AddEditProjectModel.DpBRechnungseingang = value,
            () => AddEditProjectModel.SmRechnungseingang, AddEditProjectModel.SmRechnungseingang, value => AddEditProjectModel.SmRechnungseingang = value);
        AddSubProcessRow(builder, 5, "Rechnung erfassen",
            () => AddEditProjectModel.DpBRechnungserf, AddEditProjectModel.DpBRechnungserf, value => AddEditProjectModel.DpBRechnungserf = value,
            () => AddEditProjectModel.SmRechnungserf, AddEditProjectModel.SmRechnungserf, value => AddEditProjectModel.SmRechnungserf = value);
        AddSubProcessRow(builder, 5, "Rechnung prüfen",
            () => AddEditProjectModel.DpBRechnungsprf, AddEditProjectModel.DpBRechnungsprf, value => AddEditProjectModel.DpBRechnungsprf = value,
            () => AddEditProjectModel.SmRechnungsprf, AddEditProjectModel.SmRechnungsprf, value => AddEditProjectModel.SmRechnungsprf = value);
        AddSubProcessRow(builder, 5, "Rechnung buchen",
            () => AddEditProjectModel.DpBRechnungbuchen, AddEditProjectModel.DpBRechnungbuchen, value => AddEditProjectModel.DpBRechnungbuchen = value,
            () => AddEditProjectModel.SmRechnungbuchen, AddEditProjectModel.SmRechnungbuchen, value => AddEditProjectModel.SmRechnungbuchen = value);
        AddSubProcessRow(builder, 5, "Zahlungsfreigabe",
            () => AddEditProjectModel.DpBZahlungsfreigabe, AddEditProjectModel.DpBZahlungsfreigabe, value => AddEditProjectModel.DpBZahlungsfreigabe = value,
            () => AddEditProjectModel.SmZahlungsfreigabe, AddEditProjectModel.SmZahlungsfreigabe, value => AddEditProjectModel.SmZahlungsfreigabe = value);
        AddSubProcessRow(builder, 5, "Zahlung",
            () => AddEditProjectModel.DpBZahlung, AddEditProjectModel.DpBZahlung, value => AddEditProjectModel.DpBZahlung = value,
            () => AddEditProjectModel.SmZahlung, AddEditProjectModel.SmZahlung, value => AddEditProjectModel.SmZahlung = value);

        builder.CloseElement();
    }

    /// <summary>
    /// One step row: part label, step name, editable duration, the read-only GetDetailsNEEMDIValue
    /// result, editable rate and the computed hourly value. The step string serves as a
    /// localization key and as a lookup argument, so renaming it changes the label and the lookup
    /// together.
    /// </summary>
    private void AddSubProcessRow(RenderTreeBuilder builder, int part, string step,
        Expression<Func<decimal?>> durationField, decimal? duration, Action<decimal?> setDuration,
        Expression<Func<decimal?>> rateField, decimal? rate, Action<decimal?> setRate)
    {
        builder.OpenElement(0, "tr");
        AddLocalizedCell(builder, "sup-process" + part);
        AddLocalizedCell(builder, step);
        builder.OpenElement(1, "td");
        builder.AddAttribute(2, "class", "smallborder-left");
        AddNumericField(builder, durationField, duration, setDuration);
        builder.CloseElement();
        builder.OpenElement(3, "td");
        builder.AddAttribute(4, "class", "idisabled");
        // For part 3 and step Best. anlegen the first two arguments are Teilprozess 3 and Best.
        // anlegen, followed by the classification's enum member name; ToString gives a number
        // instead for a value that is not a defined member.
        builder.AddContent(5, GetDetailsNEEMDIValue("Teilprozess " + part, step, AddEditProjectModel.Manuell_Klassifizierung.ToString()));
        builder.CloseElement();
        builder.OpenElement(6, "td");
        builder.AddAttribute(7, "class", "smallborder-left");
        AddNumericField(builder, rateField, rate, setRate);
        builder.CloseElement();
        // The last cell depends only on the part, so every step of one group shows the same hourly
        // value.
        AddHourlyRateCell(builder, part);
        builder.CloseElement();
    }

    /// <summary>
    /// Storage cost table with five headings and a single group of three rows; that group row spans
    /// 4, the three rows plus itself.
    /// </summary>
    private void BuildStorageTable(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "thead");
        builder.AddAttribute(1, "class", "thead-light");
        builder.OpenElement(2, "tr");
        AddHeaderCell(builder, "Lagerung");
        AddHeaderCell(builder, "Teilprozess");
        AddHeaderCell(builder, "Prozessschritt");
        AddHeaderCell(builder, "Zu berücksichtigen");
        AddHeaderCell(builder, "Wert in €");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(3, "tbody");
        AddGroupRow(builder, "Lagerung", "4");
        // The long description is passed as a localization key, so the resource entry must match
        // this text exactly.
        AddStorageRow(builder, 1, "Lagerräume, Lagereinrichtung",
            "Miete, Pacht bei Fremdlager, Abschreibungen (Gebäude u.a.), Energiekosten, Versicherung, Instandhaltung, etc",
            () => AddEditProjectModel.Lag_Lagerraeume, AddEditProjectModel.Lag_Lagerraeume, value => AddEditProjectModel.Lag_Lagerraeume = value);
        AddStorageRow(builder, 2, "Lagervorräte",
            "Zerzinsung des investierten Kapitals, Warenversicherung, Verluste durch Schwund, Verderb, Diebstahl",
            () => AddEditProjectModel.Lag_Lagervorraete, AddEditProjectModel.Lag_Lagervorraete, value => AddEditProjectModel.Lag_Lagervorraete = value);
        AddStorageRow(builder, 3, "Lagerverwaltung",
            "Personalkosten, Verbrauchsmaterial, Kommunikationskosten",
            () => AddEditProjectModel.Lag_Lagerverwaltung, AddEditProjectModel.Lag_Lagerverwaltung, value => AddEditProjectModel.Lag_Lagerverwaltung = value);
        builder.CloseElement();
    }

    /// <summary>
    /// One storage row: part label, step, description and a single nullable money input, with no
    /// computed column.
    /// </summary>
    private void AddStorageRow(RenderTreeBuilder builder, int part, string step, string descriptionKey,
        Expression<Func<decimal?>> field, decimal? value, Action<decimal?> setValue)
    {
        builder.OpenElement(0, "tr");
        AddLocalizedCell(builder, "sup-process" + part);
        AddLocalizedCell(builder, step);
        AddLocalizedCell(builder, descriptionKey);
        builder.OpenElement(1, "td");
        AddNumericField(builder, field, value, setValue);
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Provision table: the top header row spans three duration columns and two rate columns, and
    /// the second header row names them.
    /// </summary>
    private void BuildProvisionTable(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "thead");
        builder.OpenElement(1, "tr");
        AddHeaderCell(builder, "Bereitstellung", rowspan: "2", colspan: "1");
        AddHeaderCell(builder, "Teilprozess", rowspan: "2", colspan: "1", style: "width:7%");
        AddHeaderCell(builder, "Prozessschritt", rowspan: "2", colspan: "1");
        AddHeaderCell(builder, "Dauer pro Bestellung[min]", rowspan: "1", colspan: "3", id: "DpBSpan", cssClass: "smallborder-left", style: "text-align:center;");
        AddHeaderCell(builder, "Stundensatz Mitarbeiter [€/Std]", rowspan: "1", colspan: "2", cssClass: "smallborder-left", style: "text-align:center;");
        builder.CloseElement();
        builder.OpenElement(2, "tr");
        AddHeaderCell(builder, "Dauer in Minuten", cssClass: "smallborder-left");
        AddHeaderCell(builder, "Anzahl Prozesse je Bestellung");
        AddHeaderCell(builder, "Gesamtdauer");
        AddHeaderCell(builder, "manuelle Eingabe (optional)", cssClass: "smallborder-left");
        AddHeaderCell(builder, "Stundensatz");
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(3, "tbody");
        // Rowspan 5 covers the group row plus the four provision steps below it.
        AddGroupRow(builder, "Bereitstellung", "5");
        AddProvisionRow(builder, "Auslagern",
            () => AddEditProjectModel.Ber_DpB_Man_Auslagern, AddEditProjectModel.Ber_DpB_Man_Auslagern, value => AddEditProjectModel.Ber_DpB_Man_Auslagern = value,
            () => AddEditProjectModel.Ber_DpB_Proz_Auslagern, AddEditProjectModel.Ber_DpB_Proz_Auslagern, value => AddEditProjectModel.Ber_DpB_Proz_Auslagern = value,
            () => AddEditProjectModel.Ber_Std_Man_Auslagern, AddEditProjectModel.Ber_Std_Man_Auslagern, value => AddEditProjectModel.Ber_Std_Man_Auslagern = value);
        AddProvisionRow(builder, "Kommissionierung",
            () => AddEditProjectModel.Ber_DpB_Man_Kommissionierung, AddEditProjectModel.Ber_DpB_Man_Kommissionierung, value => AddEditProjectModel.Ber_DpB_Man_Kommissionierung = value,
            () => AddEditProjectModel.Ber_DpB_Proz_Kommissionierung, AddEditProjectModel.Ber_DpB_Proz_Kommissionierung, value => AddEditProjectModel.Ber_DpB_Proz_Kommissionierung = value,
            () => AddEditProjectModel.Ber_Std_Man_Kommissionierung, AddEditProjectModel.Ber_Std_Man_Kommissionierung, value => AddEditProjectModel.Ber_Std_Man_Kommissionierung = value);
        AddProvisionRow(builder, "Innerbetriebl. Transport",
            () => AddEditProjectModel.Ber_DpB_Man_Innerbetrieb, AddEditProjectModel.Ber_DpB_Man_Innerbetrieb, value => AddEditProjectModel.Ber_DpB_Man_Innerbetrieb = value,
            () => AddEditProjectModel.Ber_DpB_Proz_Innerbetrieb, AddEditProjectModel.Ber_DpB_Proz_Innerbetrieb, value => AddEditProjectModel.Ber_DpB_Proz_Innerbetrieb = value,
            () => AddEditProjectModel.Ber_Std_Man_Innerbetrieb, AddEditProjectModel.Ber_Std_Man_Innerbetrieb, value => AddEditProjectModel.Ber_Std_Man_Innerbetrieb = value);
        AddProvisionRow(builder, "Ware einlagern/verteilen",
            () => AddEditProjectModel.Ber_DpB_Man_Wareeinlagern, AddEditProjectModel.Ber_DpB_Man_Wareeinlagern, value => AddEditProjectModel.Ber_DpB_Man_Wareeinlagern = value,
            () => AddEditProjectModel.Ber_DpB_Proz_Wareeinlagern, AddEditProjectModel.Ber_DpB_Proz_Wareeinlagern, value => AddEditProjectModel.Ber_DpB_Proz_Wareeinlagern = value,
            () => AddEditProjectModel.Ber_Std_Man_Wareeinlagern, AddEditProjectModel.Ber_Std_Man_Wareeinlagern, value => AddEditProjectModel.Ber_Std_Man_Wareeinlagern = value);
        builder.CloseElement();
    }

    /// <summary>
    /// Every provision row belongs to part 4: the label is fixed to sup-process4 and the hourly
    /// cell is built for part 4 whatever the step.
    /// </summary>
    private void AddProvisionRow(RenderTreeBuilder builder, string step,
        Expression<Func<decimal?>> minutesField, decimal? minutes, Action<decimal?> setMinutes,
        Expression<Func<decimal?>> countField, decimal? count, Action<decimal?> setCount,
        Expression<Func<decimal?>> rateField, decimal? rate, Action<decimal?> setRate)
    {
        builder.OpenElement(0, "tr");
        AddLocalizedCell(builder, "sup-process4");
        AddLocalizedCell(builder, step);
        builder.OpenElement(1, "td");
        builder.AddAttribute(2, "class", "smallborder-left");
        AddNumericField(builder, minutesField, minutes, setMinutes);
        builder.CloseElement();
        builder.OpenElement(3, "td");
        AddNumericField(builder, countField, count, setCount);
        builder.CloseElement();
        builder.OpenElement(4, "td");
        // Lifted nullable multiplication: 3 minutes times 2 processes shows 6, and if either field
        // is empty the product is null and the cell shows no text. The total is recomputed on each
        // render and never written to the model.
        builder.AddContent(5, minutes * count);
        builder.CloseElement();
        builder.OpenElement(6, "td");
        builder.AddAttribute(7, "class", "smallborder-left");
        AddNumericField(builder, rateField, rate, setRate);
        builder.CloseElement();
        AddHourlyRateCell(builder, 4);
        builder.CloseElement();
    }
}

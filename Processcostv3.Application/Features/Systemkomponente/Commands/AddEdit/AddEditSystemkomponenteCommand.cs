/*
 * Creates or updates one Systemkomponenten record from a request sent through MediatR and answers
 * with its Id in a Result. An Id of 0 selects creation: AutoMapper builds the entity from the
 * command, the repository adds it and the unit of work commits. Any other Id loads the stored
 * entity, merges the command into it field by field, then updates and commits. When no entity has
 * that Id, a failed Result with a localized message comes back and nothing is written.
 */
using AutoMapper;
using MediatR;
using Microsoft.Extensions.Localization;
using Processcostv3.Application.Interfaces.Repositories;
using Processcostv3.Application.Interfaces.Services;
using Processcostv3.Domain.Entities;
using Processcostv3.Domain.Entities.Catalog;
using Processcostv3.Shared.Wrapper;
using System.Threading;
using System.Threading.Tasks;
using System.ComponentModel;
using LazyCache;

namespace Processcostv3.Application.Features.Systemkomponente.Commands.AddEdit
{
    /// <summary>
    /// Request used for both create and edit: Id 0 means a new record, and any other value names
    /// the record to change.
    /// </summary>
    public class AddEditSystemkomponenteCommand : IRequest<Result<int>>
    {
        public int Id { get; set; }
        public int Version { get; set; }
        public string Name { get; set; }
        public int AutomatenArtenId { get; set; }
        public string WISArtikel { get; set; }

        [DisplayName("Größenbezeichnung")]
        public string Bezeichnung { get; set; }
        public decimal WISPFEP { get; set; }
        public decimal DefaultPrice { get; set; }
        public decimal RNDefaultPrice { get; set; }
        public int SystemkomponentenArtenId { get; set; }
        public bool ItemReadOnly { get; set; }
    }
    internal class AddEditSystemkomponenteCommandHandler : IRequestHandler<AddEditSystemkomponenteCommand, Result<int>>
    {
        private readonly IMapper _mapper;
        private readonly IUnitOfWork<int> _unitOfWork;
        private IStringLocalizer<AddEditSystemkomponenteCommandHandler> _localizer;

        public AddEditSystemkomponenteCommandHandler(IMapper mapper, IUnitOfWork<int> unitOfWork, IStringLocalizer<AddEditSystemkomponenteCommandHandler> localizer)
        {
            _mapper = mapper;
            _unitOfWork = unitOfWork;
            _localizer = localizer;
        }
        public async Task<Result<int>> Handle(AddEditSystemkomponenteCommand command, CancellationToken cancellationToken)
        {
            if (command.Id == 0)
            {
                var systemkomponente = _mapper.Map<Domain.Entities.Catalog.Systemkomponenten>(command);
                await _unitOfWork.Repository<Domain.Entities.Catalog.Systemkomponenten>().AddAsync(systemkomponente);
                await _unitOfWork.Commit(cancellationToken);
                return await Result<int>.SuccessAsync(systemkomponente.Id, _localizer["Systemkomponente Saved"]);
            }
            else
            {
                var systemkomponente = await _unitOfWork.Repository<Domain.Entities.Catalog.Systemkomponenten>().GetByIdAsync(command.Id);
                if (systemkomponente != null)
                    {
                    
                   

                    // Merge rules: Version and both foreign-key Ids keep the stored value when the
                    // command sends 0, so 0 can't be written to them. For example, Version 0
                    // against a stored 3 leaves 3.
                    systemkomponente.Version = command.Version == 0 ? systemkomponente.Version : command.Version;
                    // The text fields keep their stored value only on null. An empty string still
                    // replaces it, so Name "" over "Pump" yields "".
                    systemkomponente.Name = command.Name ?? systemkomponente.Name;
                    systemkomponente.AutomatenArtenId = command.AutomatenArtenId == 0 ? systemkomponente.AutomatenArtenId : command.AutomatenArtenId;
                    systemkomponente.WISArtikel = command.WISArtikel ?? systemkomponente.WISArtikel;
                    systemkomponente.Bezeichnung = command.Bezeichnung ?? systemkomponente.Bezeichnung;
                    // The three price fields always take the command's value, zero included, so an
                    // edit that omits a price sets it to 0.
                    systemkomponente.WISPFEP = command.WISPFEP == 0 ? 0 : command.WISPFEP;
                    systemkomponente.DefaultPrice = command.DefaultPrice == 0 ? 0: command.DefaultPrice;
                    systemkomponente.RNDefaultPrice = command.RNDefaultPrice == 0 ? 0 : command.RNDefaultPrice;
                    systemkomponente.SystemkomponentenArtenId = command.SystemkomponentenArtenId == 0 ? systemkomponente.SystemkomponentenArtenId : command.SystemkomponentenArtenId;
                    // ItemReadOnly is copied unconditionally, so an omitted flag becomes false.
                    systemkomponente.ItemReadOnly = command.ItemReadOnly;
                    await _unitOfWork.Repository<Domain.Entities.Catalog.Systemkomponenten>().UpdateAsync(systemkomponente);
                    await _unitOfWork.Commit(cancellationToken);
                    return await Result<int>.SuccessAsync(systemkomponente.Id, _localizer["Systemkomponente Updated"]);
                }
                else
                {
                    return await Result<int>.FailAsync(_localizer["Systemkomponente Not Found!"]);
                }
            }
        }
    }

}

/*
 * Handles note lookups, saves and deletes. Lookups hand the request straight to the shared note
 * repository and wrap its records in a response marked successful. Save and delete first validate
 * the request's session, then open a unit of work bound to that session, register the change with
 * the note repository and commit it. Save decides between insert and update by looking the note up
 * by id first.
 */
using System;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.DomainConverter;
using Qualetec.Validation;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Loader;
using System.Collections.Generic;
using System.Linq;

namespace Qualetec.DorlaBex.Business
{
    public class NoteBusiness : INoteBusiness
    {
        public FindNoteResponse FindNote(FindNoteRequest request)
        {
            var findNoteResult = Repositories.NoteRepository.FindNote(request);

            // Success is set true however many records come back; nothing here reports an empty
            // result as a failure.
            var response = new FindNoteResponse { Success = true, Notes = findNoteResult.Records.ConverNotes().ToArray()};
            return response;
        }

        /// <summary>
        /// As an explicit interface implementation, this is reachable only through an INoteBusiness
        /// reference, not through a NoteBusiness variable.
        /// </summary>
        FindNoteSummaryResponse INoteBusiness.FindNoteSummary(FindNoteSummaryRequest request)
        {
            var findNoteSummaryResult = Repositories.NoteRepository.FindNoteSummary(request);

            var response = new FindNoteSummaryResponse
            {
                Success = true,
                Notes = ((IEnumerable<Service.Common.DTO.NoteSummary>)Service.Common.Helper.Convert<Service.Common.DTO.NoteSummary, Service.Common.DTO.NoteSummary>(findNoteSummaryResult.Records)).ToArray()
            };
            return response;
        }

        public SaveNoteResponse SaveNote(SaveNoteRequest request)
        {
            IApplicationSession session;
            // The session obtained here is what the unit of work is built on, so validation must
            // come before the unit of work is created.
            request.ValidateSession(out session);

            // Field validation runs before any repository lookup, so an invalid note never
            // triggers a database read.
            request.Note.EnsureFieldValid();

            using (var unitOfWork = new UnitOfWork(session))
            {
                var isNewData = false;
                var noteToSave = GetNoteToSave(request.Note, out isNewData);

                // The flag from the lookup decides whether the unit of work inserts or updates.
                if (isNewData)
                {
                    unitOfWork.RegisterNew(noteToSave, Repositories.NoteRepository);
                }
                else
                {
                    unitOfWork.RegisterChanged(noteToSave, Repositories.NoteRepository);
                }

                // Nothing is persisted until Commit; an exception before this point leaves the
                // unit of work uncommitted when it is disposed.
                unitOfWork.Commit();

                var response = new SaveNoteResponse { Success = true };
                return response;
            }
        }

        public DeleteNoteResponse DeleteNote(DeleteNoteRequest request)
        {
            IApplicationSession session;
            request.ValidateSession(out session);

            using (var unitOfWork = new UnitOfWork(session))
            {
                var noteToDelete = Repositories.NoteRepository.FindNote(new FindNoteRequest
                {
                    NoteId = request.NoteId
                }).Records.FirstOrDefault();

                // A missing note is reported by throwing, not by a response with Success false.
                if (noteToDelete == null)
                    throw new ArgumentException("Note could not be found.");

                unitOfWork.RegisterRemoved(noteToDelete, Repositories.NoteRepository);
                unitOfWork.Commit();

                var response = new DeleteNoteResponse { Success = true };
                return response;
            }
        }
        
        /// <summary>
        /// Looks up the note by its id. If none is found (say id 5 is absent), it builds a new
        /// domain Note with Id 5 and sets newData true. Otherwise it reuses the loaded instance.
        /// </summary>
        private INote GetNoteToSave(Service.Common.DTO.Note note, out bool newData)
        {
            newData = false;
            INote noteToSave = null;
            var existingNote = Repositories.NoteRepository.FindNote(new FindNoteRequest
            {
                NoteId = note.Id
            }).Records.FirstOrDefault();

            if (existingNote == null)
            {
                newData = true;
                noteToSave = new Domain.DomainObjects.Note { Id = note.Id };
            }
            else
            {
                noteToSave = existingNote;
            }

            // Only these four fields are copied, so any other values on an existing note stay as
            // loaded.
            noteToSave.OwnerId = note.OwnerId;
            noteToSave.DateEntered = note.DateEntered;
            noteToSave.Subject = note.Subject;
            noteToSave.Description = note.Description;
            return noteToSave;
        }
    }
}

/*
 * Serves employee search, name-summary lookup and add, update and delete through the
 * IEmployeeBusiness interface, reading through the static Repositories and writing through a
 * UnitOfWork built from the validated request session. Add and update first check each employee
 * DTO field by field and with EmployeeValidator. They then copy it onto a new or loaded domain
 * employee with SetEmployee, register it, and commit once after the loop. Delete refuses the
 * employee linked to the logged-in user and any employee referenced by jobs or purchase orders. It
 * then removes the employee's login before registering the removal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.Business.Validators;
using Qualetec.DorlaBex.Domain.DomainObjects;
using Qualetec.DorlaBex.DomainConverter;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Exceptions;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.ServiceManager;
using Qualetec.Validation;
using Employee = Qualetec.DorlaBex.Service.Common.DTO.Employee;

namespace Qualetec.DorlaBex.Business
{
	/// <summary>
	/// Business Logic for Employee
	/// </summary>
	public class EmployeeBusiness : IEmployeeBusiness
	{
		#region - Public Interface Methods -

		/// <summary>
		/// Gets the employees.
		/// </summary>
		FindEmployeeResponse IEmployeeBusiness.FindEmployee(FindEmployeeRequest request)
		{
			// Filtering comes from the request as passed; TotalRows is copied from the repository
			// result and is kept apart from the converted records.
			var results = Repositories.EmployeeRepository.FindEmployee(request);

			var response = new FindEmployeeResponse
				{
					Success = true,
					Employees = results.Records.Convert<IEmployee, Employee>().ToArray(),
					TotalRows = results.TotalRows,
				};

			return response;
		}

		/// <summary>
		/// Gets the employees.
		/// </summary>
		FindEntitySummaryNameResponse IEmployeeBusiness.FindEmployeeNameSummary(FindEntitySummaryNameRequest request)
		{
			// Name summaries are passed back as the repository returns them, with no DTO
			// conversion.
			var results = Repositories.EmployeeRepository.FindEmployeeNameSummary(request);

			var response = new FindEntitySummaryNameResponse
				{
					Success = true,
					EntityNames = results.Records.ToArray(),
				};

			return response;
		}

		/// <summary>
		/// Adds new employees.
		/// </summary>
		AddEmployeeResponse IEmployeeBusiness.AddEmployee(AddEmployeeRequest request)
		{
			IApplicationSession applicationSession;
			// ValidateSession produces the session the UnitOfWork runs under, so it must run
			// before the unit of work is created.
			request.ValidateSession(out applicationSession);

			using (var uow = new UnitOfWork(applicationSession))
			{
				var employeeRepository = Repositories.EmployeeRepository;
				var employeeValidator = new EmployeeValidator();
				var addedEmployees = new List<IEmployee>();

				// Each employee is validated before it is registered; a validation exception
				// leaves the loop before Commit is reached.
				request.Employees.ToList().ForEach(e =>
					{
						e.EnsureFieldValid();
						employeeValidator.Validate(e);

						// Every new employee draws its own code from the repository's next number.
						var newEmployee = CreateNewEmployee(e);
						uow.RegisterNew(newEmployee, employeeRepository);
						addedEmployees.Add(newEmployee);
					});

				// One commit after the loop covers every employee registered above.
				uow.Commit();

				// AddedEmployees is converted from the domain objects, so it carries the generated
				// employee codes.
				var response = new AddEmployeeResponse
					{
						Success = true,
						AddedEmployees = addedEmployees.ConvertEmployees().ToArray(),
					};

				return response;
			}
		}

		/// <summary>
		/// Updates existing employees.
		/// </summary>
		UpdateEmployeeResponse IEmployeeBusiness.UpdateEmployee(UpdateEmployeeRequest request)
		{
			IApplicationSession applicationSession;
			request.ValidateSession(out applicationSession);

			using (var uow = new UnitOfWork(applicationSession))
			{
				var employeeRepository = Repositories.EmployeeRepository;
				var updatedEmployees = new List<IEmployee>();
				var employeeValidator = new EmployeeValidator();

				foreach (Employee employee in request.Employees)
				{
					employee.EnsureFieldValid();
					employeeValidator.Validate(employee);

					// Loads the stored record and overwrites it with the DTO's fields; an unknown
					// Id throws before anything is registered.
					var employeeToUpdate = GetEmployeeToUpdate(employee);

					uow.RegisterChanged(employeeToUpdate, employeeRepository);
					updatedEmployees.Add(employeeToUpdate);
				}

				uow.Commit();

				var response = new UpdateEmployeeResponse
					{
						Success = true,
						UpdatedEmployees = updatedEmployees.ConvertEmployees().ToArray(),
					};

				return response;
			}
		}

		/// <summary>
		/// Deletes existing an employee.
		/// </summary>
		DeleteEmployeeResponse IEmployeeBusiness.DeleteEmployee(DeleteEmployeeRequest request)
		{
			IApplicationSession applicationSession;
			request.ValidateSession(out applicationSession);

			using (var uow = new UnitOfWork(applicationSession))
			{
				// Finds the credential of the session's user; its LinkGuid is what ties a login to
				// an employee id.
				var activeUser = Repositories.UserCredentialRepository.FindUser(new FindUserCredentialRequest { UserId = applicationSession.UserId }).Records.FirstOrDefault();

				// Stops a user from deleting the employee they are logged in as, returning a
				// failure response instead of throwing.
				if (activeUser.LinkGuid.Equals(request.EmployeeId))
				{
					var cannotDeleteActiveUserResponse = new DeleteEmployeeResponse
						{
							Message = "Cannot delete this employee as this employee is currently loggedin.",
							Success = false
						};

					return cannotDeleteActiveUserResponse;
				}

				// Employees referenced by jobs or purchase orders are kept, and the message points
				// to making them inactive instead.
				if (!IsOkToDeleteEmployee(request.EmployeeId))
				{
					var cannotDeleteResponse = new DeleteEmployeeResponse
						{
							Message = "The employee cannot be deleted as this employee is involved in one or more transactions. Alternatively make this employee inactive.",
							Success = false
						};

					return cannotDeleteResponse;
				}

				// Login removal goes through the user credential business service rather than
				// being registered on uow.
				RemoveEmployeeLogin(request.EmployeeId, applicationSession.Id);

				// A missing employee raises RecordNotFoundException before removal is registered.
				var employee = GetEmployee(request.EmployeeId);

				if (employee == null)
				{
					throw new RecordNotFoundException("Employee not found.");
				}

				uow.RegisterRemoved(employee, Repositories.EmployeeRepository);

				uow.Commit();

				var response = new DeleteEmployeeResponse
					{
						Success = true,
					};

				return response;
			}

		}

		#endregion

		#region - Private Helper Methods -

		/// <summary>
		/// Starts the application session.
		/// </summary>
		private Guid StartApplicationSession(IEmployee employee, LoginRequest request)
		{
			// Creates a random id and passes it to CreateSession with the employee Id, session
			// type and location; the id the repository returns is what comes back.
			var sessionId = Guid.NewGuid();

			var employeeTypeSessionId = employee.Id;

			var newSessionId = Repositories.SessionRepository.CreateSession(employeeTypeSessionId, sessionId, request.SessionType, request.Location);

			return newSessionId;
		}

		/// <summary>
		/// Releases every session the repository holds for this employee id.
		/// </summary>
		private void ClearActiveSession(IEmployee employee)
		{
			Repositories.SessionRepository.ReleaseAllSessions(employee.Id);
		}

		private IEmployee CreateNewEmployee(Employee source)
		{
			var destination = new Domain.DomainObjects.Employee();

			SetEmployee(source, destination);

			// Set after SetEmployee so that the code copied from the DTO is replaced by the
			// repository's next number.
			destination.EmployeeCode = Repositories.EmployeeRepository.NextNumber();

			return destination;
		}

		/// <summary>
		/// Assigns every listed field, Id and EmployeeCode included, so on update the DTO's values
		/// replace the stored ones wholesale.
		/// </summary>
		private void SetEmployee(Employee source, IEmployee destination)
		{
			destination.Id = source.Id;
			destination.EmployeeCode = source.EmployeeCode;
			destination.FirstName = source.FirstName;
			destination.LastName = source.LastName;
			destination.DateHired = source.DateHired;
			destination.BirthDate = source.BirthDate;
			destination.LastReviewDate = source.LastReviewDate;
			destination.Email = source.Email;
			destination.Mobile = source.Mobile;
			destination.PhoneHome = source.PhoneHome;
			destination.PhysicalAddress = source.PhysicalAddress;
			destination.Gender = source.Gender;
			destination.IsActive = source.IsActive;
		}

		private IEmployee GetEmployeeToUpdate(Employee source)
		{
			var destination = GetEmployee(source.Id);

			if (destination == null)
			{
				throw new ArgumentNullException("Employee could not be found");
			}

			SetEmployee(source, destination);

			return destination;
		}

		private static IEmployee GetEmployee(Guid employeeId)
		{
			// Only EmployeeId is set on the filter; the first match is returned, or null when none
			// match.
			var request = new FindEmployeeRequest { EmployeeId = employeeId };

			var result = Repositories.EmployeeRepository.FindEmployee(request);

			var employee = result.Records.FirstOrDefault();

			return employee;
		}

		/// <summary>
		/// Looks up the credential linked to the employee; with no login there is nothing to do,
		/// otherwise that credential is deleted under the caller's session.
		/// </summary>
		private static void RemoveEmployeeLogin(Guid employeeId, Guid sessionId)
		{
			var userCredentialBusiness = ServiceFactory<IUserCredentialBusiness>.Instance;

			var findUsersRequest = new FindUserCredentialRequest { LinkGuid = employeeId, SessionId = sessionId };

			var response = userCredentialBusiness.FindUser(findUsersRequest);

			var employeeLogin = response.Users.FirstOrDefault();

			if (employeeLogin == null)
			{
				return;
			}

			var deleteUserRequest = new DeleteUserRequest { UserId = employeeLogin.Id, SessionId = sessionId };

			userCredentialBusiness.DeleteUser(deleteUserRequest);
		}

		private bool IsOkToDeleteEmployee(Guid employeeId)
		{
			var isLinked = false;

			var employeeJobRepository  = Repositories.EmployeeJobRepository;
			var findEmployeeJobRequest = new FindEmployeeJobRequest();
			findEmployeeJobRequest.EmployeeIds = new[] { employeeId };
			// Job links are checked first; purchase orders are queried only when no job references
			// the employee.
			isLinked = employeeJobRepository.FindEmployeeJob(findEmployeeJobRequest).Records.Any();

			if (isLinked == false)
			{
				// Any purchase order whose OrderBy equals the employee id counts as a link; the
				// method returns true only when neither source links the employee.
				isLinked = Repositories.PurchaseOrderRepository.Find().Where(e => e.OrderBy.Equals(employeeId)).Any();
			}

			return !isLinked;
		}
		#endregion
	}
}

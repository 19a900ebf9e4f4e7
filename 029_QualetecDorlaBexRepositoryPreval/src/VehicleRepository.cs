/*
 * Stores and reads vehicles through a Bamboo.Prevalence engine. Inserts, updates and deletes are
 * built by the three factory overrides as vehicle commands, which the base repository receives.
 * Reads are nested QueryCommand subclasses passed to ExecuteQuery: each builds a Query from its
 * request in the constructor and supplies a Find over the system's collections. A vehicle's
 * NextServiceDate and NextWarrantDate are filled from maintenance-date records described as
 * "SERVICE" or "WARRANT", ignoring case. Due summaries join each vehicle to its customer, make,
 * model and one such record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic;
using Bamboo.Prevalence;
using Qualetec.DorlaBex.Domain;
using Qualetec.DorlaBex.Domain.Collections;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Commands;
using Qualetec.DorlaBex.Repository.Prevalence.Programmability.Queries;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;

namespace Qualetec.DorlaBex.Repository.Prevalence
{
    public class VehicleRepository : PrevalenceRepository<IVehicle>, IVehicleRepository
    {
        #region Constructor
        public VehicleRepository(PrevalenceEngine context)
            : base(context)
        {
        }
        #endregion

        #region Create Commands
        /// <summary>
        /// Each factory only wraps the vehicle in its command and does not run it.
        /// </summary>
        protected override ICommand CreateInsertCommand(IVehicle obj)
        {
            return new AddVehicleCommand(obj);
        }

        protected override ICommand CreateUpdateCommand(IVehicle obj)
        {
            return new UpdateVehicleCommand(obj);
        }

        protected override ICommand CreateDeleteCommand(IVehicle obj)
        {
            return new DeleteVehicleCommand(obj);
        }
        #endregion

        /// <summary>
        /// Select runs a statement lambda, so it works on the vehicle collection in memory and is
        /// deferred. Maintenance dates are copied onto the stored vehicle objects each time the
        /// result is enumerated, not when Find returns.
        /// </summary>
        public override IQueryable<IVehicle> Find()
        {
            return QualetecContext.Vehicles.Select(v =>
            {
                UpdateVehicleMaintenance(v);
                return v;
            }).AsQueryable();
        }

        /// <summary>
        /// Leaves a date unchanged when no matching record exists. With several matches, the first
        /// in collection order wins. ToUpper makes the match case-insensitive, so "Service" matches
        /// but "Services" does not.
        /// </summary>
        private void UpdateVehicleMaintenance(IVehicle v)
        {
            // This is a deferred query, so Any and each FirstOrDefault below rescan all
            // maintenance dates for this vehicle.
            IEnumerable<IVehicleMaintenanceDate> vms = from m in QualetecContext.VehicleMaintenanceDates
                where m.VehicleId.Equals(v.Id)
                select m;

            if (vms.Any())
            {
                IVehicleMaintenanceDate service = vms.FirstOrDefault(m => m.Description.ToUpper().Equals("SERVICE"));
                if (service != null)
                {
                    v.NextServiceDate = service.DueDate;
                }
                IVehicleMaintenanceDate warrant = vms.FirstOrDefault(m => m.Description.ToUpper().Equals("WARRANT"));
                if (warrant != null)
                {
                    v.NextWarrantDate = warrant.DueDate;
                }
            }
        }

        /// <summary>
        /// Passes a null Query to the base and overrides Execute, building its filtered result
        /// itself instead of from criteria or paging.
        /// </summary>
        private class FindVehicleQuery : QueryCommand<IVehicle>
        {
            private FindVehicleRequest request;

            public FindVehicleQuery(FindVehicleRequest request)
                : base(null)
            {
                this.request = request;
            }

            /// <summary>
            /// Reads QualetecSystem, which Execute assigns first, so Find must only be called after
            /// that assignment.
            /// </summary>
            protected override IQueryable<IVehicle> Find()
            {
                return QualetecSystem.Vehicles.Select(v =>
                {
                    UpdateVehicleMaintenance(v);
                    return v;
                }).AsQueryable();
            }

            /// <summary>
            /// The as-cast leaves QualetecSystem null when the object passed in is not a
            /// DorlaBexSystem. Guid.Empty in the request means no filter on that id. For example, a
            /// ClientId with an empty VehicleId and IncludeDiscontinued false gives that client's
            /// vehicles that are not discontinued.
            /// </summary>
            public override object Execute(object system)
            {
                QualetecSystem = system as DorlaBexSystem;

                IQueryable<IVehicle> iq = Find();

                if (request.ClientId != Guid.Empty)
                {
                    iq = iq.Where(q => q.ClientId == request.ClientId);
                }
                if (request.VehicleId != Guid.Empty)
                {
                    iq = iq.Where(q => q.Id == request.VehicleId);
                }
                if (!request.IncludeDiscontinued)
                {
                    iq = iq.Where(q => q.Discontinued == false);
                }

                // Records stays deferred, so the filters and the maintenance-date copying run only
                // when the caller enumerates it.
                return new QueryResult<IVehicle>
                {
                    Records = iq
                };
            }

            /// <summary>
            /// Same matching rules as the outer UpdateVehicleMaintenance, but it reads the system
            /// passed to Execute instead of QualetecContext.
            /// </summary>
            private void UpdateVehicleMaintenance(IVehicle v)
            {
                IEnumerable<IVehicleMaintenanceDate> vms = from m in QualetecSystem.VehicleMaintenanceDates
                                                   where m.VehicleId.Equals(v.Id)
                                                   select m;

                if (vms.Any())
                {
                    IVehicleMaintenanceDate service = vms.FirstOrDefault(m => m.Description.ToUpper().Equals("SERVICE"));
                    if (service != null)
                    {
                        v.NextServiceDate = service.DueDate;
                    }
                    IVehicleMaintenanceDate warrant = vms.FirstOrDefault(m => m.Description.ToUpper().Equals("WARRANT"));
                    if (warrant != null)
                    {
                        v.NextWarrantDate = warrant.DueDate;
                    }
                }
            }
        }
        public QueryResult<IVehicle> FindVehicle(FindVehicleRequest request)
        {
            // The request's filtering happens inside FindVehicleQuery.Execute, not in a Query
            // built here.
            return ExecuteQuery(new FindVehicleQuery(request));
        }

        public QueryResult<VehicleSummary> FindVehicleSummary(FindVehicleSummaryRequest request)
        {
            // Delegates to VehicleSummaryQuery with the request unchanged.
            return ExecuteQuery<VehicleSummary>(new VehicleSummaryQuery(request));
        }


        /// <summary>
        /// Returns only id, client, plate and make/model names, with the request's client filter
        /// and paging.
        /// </summary>
        private class VehicleNameSummaryQuery : QueryCommand<VehicleNameSummary>
        {
            public VehicleNameSummaryQuery(FindVehicleNameSummaryRequest request)
                : base(BuildQuery(request))
            {
            }
            /// <summary>
            /// Static because it runs inside the base-constructor call, before the instance exists.
            /// </summary>
            private static Query BuildQuery(FindVehicleNameSummaryRequest request)
            {
                Query q = new Query
                              {
                                  Paging = request.Paging
                              };

                List<Criteria> criterias = new List<Criteria>();
                // An empty CustomerId adds no criterion, so the query then carries only the
                // request's paging.
                if (request.CustomerId != Guid.Empty)
                {
                    // "ClientId" names a property of VehicleNameSummary, the type the criteria are
                    // matched against.
                    criterias.Add(new TheCriteria<Guid>(Operator.Equal)
                    {
                        Field = "ClientId",
                        Value = request.CustomerId
                    });
                }

                Helper.BuildCriterias(q, criterias);

                return q;
            }

            /// <summary>
            /// Both joins are left outer joins, so a vehicle without a matching make or model still
            /// appears, with "" in place of the missing name.
            /// </summary>
            protected override IQueryable<VehicleNameSummary> Find()
            {
                return (
                        from v in QualetecSystem.Vehicles
                        join vm in QualetecSystem.VehicleMakes on v.MakeId equals vm.Id into vvm
                        from vvmd in vvm.DefaultIfEmpty() 
                        join vmdl in QualetecSystem.VehicleModels on v.ModelId equals vmdl.Id into vvmdmdl 
                        from vvmdmdldef in vvmdmdl.DefaultIfEmpty() 
                        select new VehicleNameSummary
                        {
                            Id = v.Id,
                            ClientId = v.ClientId,
                            PlateNumber = v.RegistrationNo,
                            Make = vvmd == null ? "" : vvmd.Make,
                            Model = vvmdmdldef == null ? "" : vvmdmdldef.Model,
                        }).AsQueryable();
            }
        }

        #region Support Query


        /// <summary>
        /// Lists vehicles with a "SERVICE" maintenance record, one row per such record, filtered by
        /// due date and sent flag.
        /// </summary>
        private class VehicleDueForServiceQuery : QueryCommand<VehicleDueSummary>
        {

            public VehicleDueForServiceQuery(FindVehicleDueForServiceRequest request) :
                base(BuildQuery(request))
            {
            }


            /// <summary>
            /// Both date bounds are always added, so the range is inclusive at each end. For
            /// example, DueFrom 1 March and DueTo 31 March keep NextDue values from 1 March through
            /// 31 March. This query sets no paging.
            /// </summary>
            private static Query BuildQuery(FindVehicleDueForServiceRequest request)
            {
                Query q = new Query();


                List<Criteria> criterias = new List<Criteria>();

                criterias.Add(new TheCriteria<DateTime?>(Operator.GreaterThanEqual)
                {
                    Field = "NextDue",
                    Value = request.DueFrom
                });

                criterias.Add(new TheCriteria<DateTime?>(Operator.LessThanEqual)
                {
                    Field = "NextDue",
                    Value = request.DueTo
                });

                // IncludeSent false adds Sent == false, keeping only records not yet sent. When it
                // is true, no Sent criterion is added and both kinds are returned.
                if (!request.IncludeSent)
                {
                    criterias.Add(new TheCriteria<bool>(Operator.Equal)
                    {
                        Field = "Sent",
                        Value = false
                    });
                }



                Helper.BuildCriterias(q, criterias);

                return q;
            }

            /// <summary>
            /// The maintenance-date join is written as a left join, but the where clause drops rows
            /// with no record. A vehicle with two SERVICE records appears twice, and one with none
            /// does not appear.
            /// </summary>
            protected override IQueryable<VehicleDueSummary> Find()
            {
                IEnumerable<VehicleDueSummary> iqv = null;


                iqv = (from v in QualetecSystem.Vehicles
                       join c in QualetecSystem.Customers on v.ClientId equals c.Id into ccv
                       from vc in ccv.DefaultIfEmpty()
                       join vm in QualetecSystem.VehicleMakes on v.MakeId equals vm.Id into vvm
                       from vcm in vvm.DefaultIfEmpty()
                       join vmdl in QualetecSystem.VehicleModels on v.ModelId equals vmdl.Id into vvmdmdl 
                       from vcmd in vvmdmdl.DefaultIfEmpty()
                       join vs in QualetecSystem.VehicleMaintenanceDates on v.Id equals vs.VehicleId into vvs 
                       from vservice in vvs.DefaultIfEmpty()
                       where vservice != null && vservice.Description.ToUpper().Equals("SERVICE")
                       select new VehicleDueSummary
                                  {
                                      // Make falls back to "" but Model to null, so callers see
                                      // different empty values for the two names. CustomerId is
                                      // Guid.Empty when no customer matches ClientId.
                                      RegistrationNo = v.RegistrationNo,
                                      Make = vcm == null ? "" : vcm.Make,
                                      Model = vcmd == null ? null : vcmd.Model,
                                      NextDue = vservice == null ? null : vservice.DueDate,
                                      Id = v.Id,
                                      CustomerId = vc == null ? Guid.Empty : vc.Id,
                                      Sent = vservice != null && vservice.Sent
                                  });


                return iqv.AsQueryable();

            }

        }

        /// <summary>
        /// Same as VehicleDueForServiceQuery, including the request type it takes, but it keeps
        /// "WARRANT" records instead.
        /// </summary>
        private class VehicleDueForWarrantQuery : QueryCommand<VehicleDueSummary>
        {

            public VehicleDueForWarrantQuery(FindVehicleDueForServiceRequest request) :
                base(BuildQuery(request))
            {
            }


            /// <summary>
            /// Same date-range and sent-flag criteria as the service query.
            /// </summary>
            private static Query BuildQuery(FindVehicleDueForServiceRequest request)
            {
                Query q = new Query();


                List<Criteria> criterias = new List<Criteria>();

                criterias.Add(new TheCriteria<DateTime?>(Operator.GreaterThanEqual)
                                  {
                                      Field = "NextDue",
                                      Value = request.DueFrom
                                  });

                criterias.Add(new TheCriteria<DateTime?>(Operator.LessThanEqual)
                {
                    Field = "NextDue",
                    Value = request.DueTo
                });

                if (!request.IncludeSent)
                {
                    criterias.Add(new TheCriteria<bool>(Operator.Equal)
                    {
                        Field = "Sent",
                        Value = false
                    });
                }



                Helper.BuildCriterias(q, criterias);

                return q;
            }

            /// <summary>
            /// As with the service query, the where clause keeps only vehicles that have a WARRANT
            /// record, with one row for each such record.
            /// </summary>
            protected override IQueryable<VehicleDueSummary> Find()
            {
                IEnumerable<VehicleDueSummary> iqv = null;


                iqv = (from v in QualetecSystem.Vehicles
                       join c in QualetecSystem.Customers on v.ClientId equals c.Id into ccv
                       from vc in ccv.DefaultIfEmpty()
                       join vm in QualetecSystem.VehicleMakes on v.MakeId equals vm.Id into vvm
                       from vcm in vvm.DefaultIfEmpty() join vmdl in QualetecSystem.VehicleModels on v.ModelId equals vmdl.Id into vvmdmdl from vcmd in vvmdmdl.DefaultIfEmpty()
                       join vs in QualetecSystem.VehicleMaintenanceDates on v.Id equals vs.VehicleId into vvs 
                       from vservice in vvs.DefaultIfEmpty()
                       where vservice != null && vservice.Description.ToUpper().Equals("WARRANT")
                       select new VehicleDueSummary
                       {
                           // Uses the same null fallbacks as the service query: "" for Make, null
                           // for Model, and Guid.Empty for CustomerId.
                           RegistrationNo = v.RegistrationNo,
                           Make = vcm == null ? "" : vcm.Make,
                           Model = vcmd == null ? null : vcmd.Model,
                           NextDue = vservice == null ? null : vservice.DueDate,
                           Id = v.Id,
                           CustomerId = vc == null ? Guid.Empty : vc.Id,
                           Sent = vservice == null ? false : vservice.Sent
                       });


                return iqv.AsQueryable();

            }
        }

        #endregion

        /// <summary>
        /// Paging and the optional client filter come from the request through
        /// VehicleNameSummaryQuery.BuildQuery.
        /// </summary>
        public QueryResult<VehicleNameSummary> FindVehicleNameSummary(FindVehicleNameSummaryRequest request)
        {
            return ExecuteQuery<VehicleNameSummary>(new VehicleNameSummaryQuery(request));
        }

        public QueryResult<VehicleDueSummary> FindVehicleDueForService(FindVehicleDueForServiceRequest request)
        {
            // DueFrom, DueTo and IncludeSent from the request become criteria on the NextDue and
            // Sent properties of VehicleDueSummary.
            return ExecuteQuery<VehicleDueSummary>(new VehicleDueForServiceQuery(request));
        }

        public QueryResult<VehicleDueSummary> FindVehicleDueForWarrant(FindVehicleDueForServiceRequest request)
        {
            // Takes the same request type as FindVehicleDueForService and differs only in matching
            // "WARRANT" records.
            return ExecuteQuery<VehicleDueSummary>(new VehicleDueForWarrantQuery(request));
        }
    }
}

/*
 * Stands in for the PartsTrader V1 API client (the PartsTrader service cannot be had here).
 * Only what the business layer calls: JobResource.CreateJob, GetJobStatus, GetJobOrders and Confirm,
 * each a prepared call run by Execute(). The jobs it is given are kept in a local store, one JSON file
 * per job (job_<JobIdentifier>.json) in the folder named by the appSettings key "PartsTraderDataFolder"
 * (default: PartsTrader next to this assembly); a job is seen only by the repairer (user name) that
 * created it. A job starts "New" and Confirm forwards it ("Forward"); the suppliers' side is the store
 * itself: the orders placed for a job, and the job's later status ("Quoted", "Ordered", ...), are what
 * its file holds.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Qualetec.PartsTrader.Api.V1.Models;

namespace Qualetec.PartsTrader.Api.V1
{
    public class ApiCall<T>
    {
        private readonly Func<T> call;

        public ApiCall(Func<T> call)
        {
            this.call = call;
        }

        public T Execute()
        {
            return call();
        }
    }

    public class JobResponseBase
    {
        public bool Success { get; set; }
        public string PartsTraderRequestIdentifier { get; set; }
        public string[] Messages { get; set; }
        public string[] JobStateMessages { get; set; }

        public override string ToString()
        {
            return string.Join(Environment.NewLine, (Messages ?? new string[0]).Concat(JobStateMessages ?? new string[0]));
        }
    }

    public class CreateJobResponse : JobResponseBase
    {
        public Link[] Links { get; set; }
    }

    public class ConfirmJobResponse : JobResponseBase
    {
    }

    public class JobStatusResponse : JobResponseBase
    {
        public JobStatus JobStatus { get; set; }
    }

    public class JobOrdersResponse : JobResponseBase
    {
        public PartsTraderOrder[] Orders { get; set; }
    }

    /// <summary>A job as the store keeps it.</summary>
    public class StoredJob
    {
        public string Repairer { get; set; }
        public PartsTraderJob Job { get; set; }
        public string PartsTraderRequestIdentifier { get; set; }
        public string StatusCode { get; set; }
        public List<PartsTraderOrder> Orders { get; set; }
    }

    public class JobResource
    {
        private static readonly object sync = new object();
        private readonly RepairerAuthorisation authorisation;

        public JobResource(RepairerAuthorisation authorisation)
        {
            if (authorisation == null || string.IsNullOrWhiteSpace(authorisation.UserName) || string.IsNullOrWhiteSpace(authorisation.Password))
            {
                throw new ArgumentNullException("authorisation");
            }
            this.authorisation = authorisation;
        }

        public ApiCall<CreateJobResponse> CreateJob(PartsTraderJob job)
        {
            return new ApiCall<CreateJobResponse>(() =>
            {
                Guid jobId;
                if (job == null || !Guid.TryParse(job.JobIdentifier, out jobId) || job.Parts == null || !job.Parts.Any())
                {
                    return new CreateJobResponse { Messages = new[] { "A job needs its identifier and at least one part." } };
                }
                lock (sync)
                {
                    if (File.Exists(JobFile(jobId)))
                    {
                        return new CreateJobResponse { Messages = new[] { "A job with this identifier already exists." } };
                    }
                    var stored = new StoredJob
                    {
                        Repairer = authorisation.UserName,
                        Job = job,
                        PartsTraderRequestIdentifier = Guid.NewGuid().ToString("N"),
                        StatusCode = "New",
                        Orders = new List<PartsTraderOrder>()
                    };
                    Save(jobId, stored);
                    return new CreateJobResponse { Success = true, PartsTraderRequestIdentifier = stored.PartsTraderRequestIdentifier, Links = Links(jobId) };
                }
            });
        }

        public ApiCall<JobStatusResponse> GetJobStatus(Guid jobId)
        {
            return new ApiCall<JobStatusResponse>(() =>
            {
                var stored = Load(jobId);
                if (stored == null)
                {
                    return new JobStatusResponse { Messages = new[] { "Job not found." } };
                }
                return new JobStatusResponse
                {
                    Success = true,
                    PartsTraderRequestIdentifier = stored.PartsTraderRequestIdentifier,
                    JobStatus = new JobStatus { StatusCode = stored.StatusCode, Links = Links(jobId) }
                };
            });
        }

        public ApiCall<JobOrdersResponse> GetJobOrders(Guid jobId)
        {
            return new ApiCall<JobOrdersResponse>(() =>
            {
                var stored = Load(jobId);
                if (stored == null)
                {
                    return new JobOrdersResponse { Messages = new[] { "Job not found." } };
                }
                var orders = stored.Orders ?? new List<PartsTraderOrder>();
                orders.ForEach(o => o.JobIdentifier = o.JobIdentifier ?? stored.Job.JobIdentifier);
                return new JobOrdersResponse { Success = true, PartsTraderRequestIdentifier = stored.PartsTraderRequestIdentifier, Orders = orders.ToArray() };
            });
        }

        public ApiCall<ConfirmJobResponse> Confirm(Guid jobId)
        {
            return new ApiCall<ConfirmJobResponse>(() =>
            {
                lock (sync)
                {
                    var stored = Load(jobId);
                    if (stored == null)
                    {
                        return new ConfirmJobResponse { Messages = new[] { "Job not found." }, JobStateMessages = new string[0] };
                    }
                    if (stored.StatusCode != "New")
                    {
                        return new ConfirmJobResponse
                        {
                            PartsTraderRequestIdentifier = stored.PartsTraderRequestIdentifier,
                            Messages = new[] { "The job cannot be confirmed." },
                            JobStateMessages = new[] { "The job is " + stored.StatusCode + "." }
                        };
                    }
                    stored.StatusCode = "Forward";
                    Save(jobId, stored);
                    return new ConfirmJobResponse { Success = true, PartsTraderRequestIdentifier = stored.PartsTraderRequestIdentifier };
                }
            });
        }

        private static string Folder
        {
            get
            {
                var folder = ConfigurationManager.AppSettings["PartsTraderDataFolder"];
                return string.IsNullOrWhiteSpace(folder)
                    ? Path.Combine(Path.GetDirectoryName(typeof(JobResource).Assembly.Location), "PartsTrader")
                    : folder;
            }
        }

        private static string JobFile(Guid jobId)
        {
            return Path.Combine(Folder, "job_" + jobId.ToString() + ".json");
        }

        private static Link[] Links(Guid jobId)
        {
            // The self link is the file URI of the job's store file, not an address on the
            // PartsTrader service as the real client returns.
            return new[] { new Link { Rel = "self", Href = new Uri(JobFile(jobId)).AbsoluteUri } };
        }

        /// <summary>The job, when the store holds it for this repairer.</summary>
        private StoredJob Load(Guid jobId)
        {
            var path = JobFile(jobId);
            var job = File.Exists(path) ? JsonConvert.DeserializeObject<StoredJob>(File.ReadAllText(path)) : null;
            return job != null && job.Repairer == authorisation.UserName ? job : null;
        }

        private static void Save(Guid jobId, StoredJob job)
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(JobFile(jobId), JsonConvert.SerializeObject(job, Formatting.Indented));
        }
    }
}

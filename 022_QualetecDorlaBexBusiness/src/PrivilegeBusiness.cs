/*
 * Answers privilege questions and rewrites the privilege set of a security group. User checks take
 * two steps: the user's security-group links give a list of group Ids, then the group-privilege
 * rows for the requested privilege are kept only when their group is in that list.
 * UpdateSecurityGroupPrivilege replaces a group's privileges wholesale. It registers the removal
 * of every current row, then one new row per requested Id, and commits everything together.
 */
using System;
using System.Linq;
using System.Text;
using Qualetec.DorlaBex.Business.Contract;
using Qualetec.DorlaBex.DomainConverter;
using Qualetec.DorlaBex.Model;
using Qualetec.DorlaBex.Repository;
using Qualetec.DorlaBex.Repository.Contract;
using Qualetec.DorlaBex.Repository.Loader;
using Qualetec.DorlaBex.Service.Common;
using Qualetec.DorlaBex.Service.Common.DTO;
using Qualetec.DorlaBex.Service.Common.Request;
using Qualetec.DorlaBex.Service.Common.Response;
using Qualetec.DorlaBex.Domain.DomainObjects;


namespace Qualetec.DorlaBex.Business
{
    public class PrivilegeBusiness : IPrivilegeBusiness
    {
        public FindPrivilegeResponse FindPrivilege(FindPrivilegeRequest request)
        {
            var rt = Repositories.PrevilegeRepository.FindPrivilege(request);
            var ret = new FindPrivilegeResponse()
            {
                Success = true,
                Privileges = Helper.Convert<IPrivilege, Service.Common.DTO.Privilege>(rt.Records).ToArray()
            };
            return ret;
        }

        /// <summary>
        /// Returns the repository's group-privilege rows for the request, converted to DTOs,
        /// without validating a session.
        /// </summary>
        public FindSecurityGroupPrivilegeRespone FindGroupPrivilege(FindSecurityGroupPrivilegeRequest request)
        {
            var rt = Repositories.SecurityGroupPrevilegeRepository.FindSecurityGroupPrivilege(request);
            var ret = new FindSecurityGroupPrivilegeRespone()
            {
                Success = true,
                SecurityGroupPrevileges = rt.Records.ConvertGroupPrivileges().ToArray()
            };
            return ret;
        }

        /// <summary>
        /// Example: a user in groups A and B who asks about P, where the rows are (A,P) and (C,P),
        /// gets [P]. If both A and B grant P, P appears twice, because no Distinct is applied.
        /// </summary>
        public FindUserPrivilegeResponse FindUserPrivilege(FindUserPrivilegeRequest request)
        {
            var ugs = Repositories.UserSecurityGroupRepository.FindUserSecurityGroup(new FindUserRoleRequest() { UserId = request.UserId }).Records;
            var userGroupIds = ugs.Select(ug => ug.SecurityGroupId).ToArray();
            var rt = Repositories.SecurityGroupPrevilegeRepository.FindSecurityGroupPrivilege( new FindSecurityGroupPrivilegeRequest()
                                          { PrevilegeId = request.PrivilegeId }).Records
                                  .Where(up => userGroupIds.Contains(up.SecurityGroupdId));
            var ret = new FindUserPrivilegeResponse()
            {
                Success = true,
                Privileges = rt.ConvertGroupPrivileges().Select(p => p.PrevilegeId).ToArray()
            };
            return ret;
        }

        /// <summary>
        /// Uses the same filtering as FindUserPrivilege, reduced to whether any row remains; a user
        /// with no groups therefore always gets false.
        /// </summary>
        public UserHasPrivilegeResponse UserHasPrivilege(UserHasPrivilegeRequest request)
        {
            var ugs = Repositories.UserSecurityGroupRepository.FindUserSecurityGroup(new FindUserRoleRequest() { UserId = request.UserId }).Records;
            var userGroupIds = ugs.Select(ug => ug.SecurityGroupId);
            var rt = Repositories.SecurityGroupPrevilegeRepository.FindSecurityGroupPrivilege(new FindSecurityGroupPrivilegeRequest()
            { PrevilegeId = request.PrivilegeId }).Records
                                  .Where(up => userGroupIds.Contains(up.SecurityGroupdId));
            var ret = new UserHasPrivilegeResponse()
            {
                Success = true,
                HasPrivilege = rt.Any()
            };
            return ret;
        }


        /// <summary>
        /// The removal is registered before the additions, and both are committed in one call; an
        /// empty PrivilegeIds leaves the group with no privileges.
        /// </summary>
        public UpdateSecurityGroupPrivilegeResponse UpdateSecurityGroupPrivilege(UpdateSecurityGroupPrivilegeRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);
            using (var uow = new UnitOfWork(session))
            {
                RemoveCurrentGroupPrivilege(uow, request.SecurityGroupId);

                AddGroupPrivilege(uow, request);
                uow.Commit();
            }

            var ret = new UpdateSecurityGroupPrivilegeResponse()
            {
                Success = true
            };

            return ret;
        }

        /// <summary>
        /// Each privilege Id gets a fresh row with a new Guid, so duplicate Ids in the request
        /// produce duplicate rows.
        /// </summary>
        private void AddGroupPrivilege(UnitOfWork uow, UpdateSecurityGroupPrivilegeRequest request)
        {
            foreach (var p in request.PrivilegeIds)
            {
                ISecurityGroupPrevilege gp = new Domain.DomainObjects.SecurityGroupPrevilege();
                gp.Id = Guid.NewGuid();
                gp.PrevilegeId = p;
                gp.SecurityGroupdId = request.SecurityGroupId;
                uow.RegisterNew(gp, Repositories.SecurityGroupPrevilegeRepository);
            }
        }

        /// <summary>
        /// Registers every row currently stored for the group for removal; the caller commits this
        /// removal together with the new rows.
        /// </summary>
        private void RemoveCurrentGroupPrivilege(UnitOfWork uow, Guid securityGroupId)
        {
            ISecurityGroupPrevilegeRepository gpRepo = Repositories.SecurityGroupPrevilegeRepository;
            foreach (var p in gpRepo.FindSecurityGroupPrivilege(new FindSecurityGroupPrivilegeRequest() { SecurityGroupId = securityGroupId}).Records)
            {
                uow.RegisterRemoved(p, Repositories.SecurityGroupPrevilegeRepository);
            }

        }
    }
}

/*
 * Implements role (security group) and user-role operations on top of the static Repositories
 * registry. Lookups query a repository and return the converted records in a response marked
 * successful. Write operations first validate the request's session through SessionHelper. They
 * then register new, changed or removed domain objects with a UnitOfWork and call Commit once, so
 * all of a request's changes are submitted together. Deleting a role and reassigning a user's
 * roles use private helpers that register several removals and additions in the caller's unit of
 * work before that single Commit.
 */
namespace Qualetec.DorlaBex.Business
{
    using System;
    using System.Linq;
    using Qualetec.DorlaBex.Business.Contract;
    using Qualetec.DorlaBex.DomainConverter;
    using Qualetec.DorlaBex.Model;
    using Qualetec.DorlaBex.Repository;
    using Qualetec.DorlaBex.Repository.Loader;
    using Qualetec.DorlaBex.Service.Common.Request;
    using Qualetec.DorlaBex.Service.Common.Response;


    public class SecurityGroupBusiness : ISecurityGroupBusiness
    {

        /// <summary>
        /// Returns the user-to-role records matching the request, converted to the response's
        /// user-role type; the response is marked successful even when nothing matches.
        /// </summary>
        public FindUserRoleResponse FindUserRole(FindUserRoleRequest request)
        {
            var userRolesResult = Repositories.UserSecurityGroupRepository.FindUserRole(request);
            var response = new FindUserRoleResponse { Success = true, UserRoles = userRolesResult.Records.ConvertUserRoles().ToArray() };
            return response;
        }

        public FindSecurityGroupResponse FindRole(FindSecurityGroupRequest request)
        {
            var rolesResult = Repositories.SecurityGroupRepository.FindSecurityGroup(request);
            var response = new FindSecurityGroupResponse { Success = true, Roles = rolesResult.Records.ConvertSecurityGroups().ToArray() };
            return response;
        }

        /// <summary>
        /// The new role keeps the Id supplied in the request rather than a generated one, so the
        /// caller chooses the key.
        /// </summary>
        public AddRoleResponse AddRole(AddRoleRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);
            using (var uow = new UnitOfWork())
            {
                ISecurityGroup role = new Domain.DomainObjects.SecurityGroup();
                role.Id = request.Role.Id;
                role.Name = request.Role.Name;
                role.Description = request.Role.Description;
                role.IsActive = request.Role.IsActive;

                uow.RegisterNew(role, Repositories.SecurityGroupRepository);
                uow.Commit();

                var response = new AddRoleResponse { Success = true };
                return response;
            }
        }

        public UpdateRoleResponse UpdateRole(UpdateRoleRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);
            using (var uow = new UnitOfWork())
            {
                // Loads the stored role first so only Name, Description and IsActive are
                // overwritten; the request's Id selects the row and is not changed.
                var role = GetRole(request.Role.Id);
                role.Name = request.Role.Name;
                role.Description = request.Role.Description;
                role.IsActive = request.Role.IsActive;

                uow.RegisterChanged(role, Repositories.SecurityGroupRepository);
                uow.Commit();
                var response = new UpdateRoleResponse { Success = true };
                return response;
            }
        }

        public DeleteRoleResponse DeleteRole(DeleteRoleRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);
            using (var uow = new UnitOfWork(session))
            {
                //check if there is a users with this security role
                var userSecurityGroups = Repositories.UserSecurityGroupRepository.FindUserSecurityGroup(new FindUserRoleRequest { RoleId = request.RoleId }).Records;
                // A role still linked to any user is refused before anything is registered, so the
                // unit of work is disposed without a Commit and nothing changes.
                if (userSecurityGroups.Any())
                {
                    throw new Exception("Cannot delete role, as this role is being used.");
                }

                // The role's privilege rows are registered for removal in the same unit of work as
                // the role, so the single Commit below covers both.
                this.RemoveRolePrivileges(uow, request.RoleId);

                var role = GetRole(request.RoleId);


                uow.RegisterRemoved(role, Repositories.SecurityGroupRepository);
                uow.Commit();
                var response = new DeleteRoleResponse { Success = true };
                return response;
            }
        }


        /// <summary>
        /// Replaces rather than merges a user's roles: every existing link is removed and one new
        /// link is added per id in GroupIds. For example, a user in groups A and B who is sent
        /// GroupIds {B, C} ends up with fresh links to B and C, and an empty GroupIds leaves the
        /// user with no roles.
        /// </summary>
        public UpdateUserRoleResponse UpdateUserRole(UpdateUserRoleRequest request)
        {
            IApplicationSession session;
            SessionHelper.ValidateSession(request, out session);
            using (var uow = new UnitOfWork(session))
            {
                this.RemoveCurrentGroup(uow, request.UserId);
                this.AddGroup(uow, request);
                uow.Commit();

                var response = new UpdateUserRoleResponse { Success = true };
                return response;
            }
        }


        private void RemoveCurrentGroup(UnitOfWork uow, Guid userId)
        {
            var repository = Repositories.UserSecurityGroupRepository;
            // The lookup filters by UserId only, so it collects the links to every group the user
            // belongs to.
            var securityGroups = repository.FindUserSecurityGroup(new FindUserRoleRequest { UserId = userId });
            foreach (var group in securityGroups.Records)
            {
                uow.RegisterRemoved(group, Repositories.UserSecurityGroupRepository);
            }
        }

        private void AddGroup(UnitOfWork uow, UpdateUserRoleRequest request)
        {
            foreach (var groupId in request.GroupIds)
            {
                IUserSecurityGroup addToGroup = new Domain.DomainObjects.UserSecurityGroup();
                // Each link gets a newly generated Id, so a repeated id in GroupIds registers
                // duplicate links with distinct keys.
                addToGroup.Id = Guid.NewGuid();
                addToGroup.SecurityGroupId = groupId;
                addToGroup.UserId = request.UserId;
                uow.RegisterNew(addToGroup, Repositories.UserSecurityGroupRepository);
            }


        }

        /// <summary>
        /// Takes the first record matching the id; First throws InvalidOperationException when no
        /// role matches, so update and delete stop before Commit for an unknown id.
        /// </summary>
        private static ISecurityGroup GetRole(Guid roleId)
        {
            var roleRecord = Repositories.SecurityGroupRepository.FindSecurityGroup(new FindSecurityGroupRequest { SecurityGroupId = roleId }).Records.First();
            return roleRecord;
        }

        private void RemoveRolePrivileges(UnitOfWork uow, Guid roleId)
        {
            //remove security priviligies
            var spQuery = Repositories.SecurityGroupPrevilegeRepository.FindSecurityGroupPrivilege(new FindSecurityGroupPrivilegeRequest { SecurityGroupId = roleId });

            if (spQuery.Records.Any())
            {
                foreach (var securityPrivilige in spQuery.Records)
                {
                    uow.RegisterRemoved(securityPrivilige, Repositories.SecurityGroupPrevilegeRepository);

                }
            }


        }
    }
}

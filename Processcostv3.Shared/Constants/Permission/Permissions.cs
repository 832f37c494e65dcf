/*
 * Declares the program's permission names as string constants, grouped in one nested static class
 * per feature, and gathers all of them by reflection. Each value follows the pattern
 * Permissions.<Group>.<Action>, so the group and the action can be read back from the text itself.
 * GetRegisteredPermissions reads every public nested class and its public static fields, so a new
 * group or action is picked up without changing that method.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Processcostv3.Shared.Constants.Permission
{
    /// <summary>
    /// Every permission name the program checks; each one is also the name of an authorization
    /// policy and of a Permission claim.
    /// </summary>
    public static class Permissions
    {
        public static class AuditTrails
        {
            /// <summary>
            /// Since the value itself is the policy and claim name, changing the text rather than
            /// the constant's name changes what a user must be granted.
            /// </summary>
            public const string View = "Permissions.AuditTrails.View";
        }

        /// <summary>
        /// Most groups carry View, Admin and Manager; a group that declares only View yields a
        /// single name from GetRegisteredPermissions.
        /// </summary>
        public static class AutomatenArten
        {
            public const string View = "Permissions.AutomatenArten.View";
            public const string Admin = "Permissions.AutomatenArten.Admin";
            public const string Manager = "Permissions.AutomatenArten.Manager";
        }

        public static class Branches
        {
            public const string View = "Permissions.Branches.View";
            public const string Admin = "Permissions.Branches.Admin";
            public const string Manager = "Permissions.Branches.Manager";
        }

        public static class Communication
        {
            /// <summary>
            /// Communication's only action is Chat rather than View.
            /// </summary>
            public const string Chat = "Permissions.Communication.Chat";
        }

        public static class Dashboards
        {
            public const string View = "Permissions.Dashboards.View";
        }

        public static class DetailsNEEMDI
        {
            public const string View = "Permissions.DetailsNEEMDI.View";
            public const string Admin = "Permissions.DetailsNEEMDI.Admin";
            public const string Manager = "Permissions.DetailsNEEMDI.Manager";
        }

        public static class Documents
        {
            public const string View = "Permissions.Documents.View";
        }

        public static class DocumentTypes
        {
            public const string View = "Permissions.DocumentTypes.View";
        }

        public static class Hangfire
        {
            public const string View = "Permissions.Hangfire.View";
        }

        public static class HourlyRate
        {
            public const string View = "Permissions.HourlyRate.View";
            public const string Admin = "Permissions.HourlyRate.Admin";
            public const string Manager = "Permissions.HourlyRate.Manager";
        }

        public static class Produktkategorie
        {
            public const string View = "Permissions.Produktkategorie.View";
            public const string Admin = "Permissions.Produktkategorie.Admin";
            public const string Manager = "Permissions.Produktkategorie.Manager";
        }

        public static class Projects
        {
            public const string View = "Permissions.Projects.View";
            /// <summary>
            /// Projects is the only group with an Edit action besides the usual three.
            /// </summary>
            public const string Edit = "Permissions.Projects.Edit";
            public const string Admin = "Permissions.Projects.Admin";
            public const string Manager = "Permissions.Projects.Manager";
        }

        public static class Roles
        {
            public const string View = "Permissions.Roles.View";
            public const string Admin = "Permissions.Roles.Admin";
            public const string Manager = "Permissions.Roles.Manager";
        }

        public static class SubBranches
        {
            public const string View = "Permissions.SubBranches.View";
            public const string Admin = "Permissions.SubBranches.Admin";
            public const string Manager = "Permissions.SubBranches.Manager";
        }

        public static class Systemkomponente
        {
            public const string View = "Permissions.Systemkomponente.View";
            public const string Admin = "Permissions.Systemkomponente.Admin";
            public const string Manager = "Permissions.Systemkomponente.Manager";
        }

        public static class SystemkomponentenArt
        {
            public const string View = "Permissions.SystemkomponentenArt.View";
            public const string Admin = "Permissions.SystemkomponentenArt.Admin";
            public const string Manager = "Permissions.SystemkomponentenArt.Manager";
        }

        public static class Users
        {
            public const string View = "Permissions.Users.View";
            public const string Admin = "Permissions.Users.Admin";
            public const string Manager = "Permissions.Users.Manager";
        }

        public static class VkOrg
        {
            public const string View = "Permissions.VkOrg.View";
            public const string Admin = "Permissions.VkOrg.Admin";
            public const string Manager = "Permissions.VkOrg.Manager";
        }

        /// <summary>
        /// All permission names declared above.
        /// </summary>
        public static List<string> GetRegisteredPermissions()
        {
            // GetNestedTypes with no flags returns only public nested classes, so a private or
            // internal group would be left out. Const fields count as public static fields, and
            // GetValue(null) reads a const's value without an instance. A public static field that
            // is not a string would make the cast throw InvalidCastException. The list follows
            // reflection's order, which the runtime does not promise, and a value declared twice
            // appears twice because nothing removes duplicates.
            return typeof(Permissions).GetNestedTypes()
                .SelectMany(type => type.GetFields(BindingFlags.Public | BindingFlags.Static))
                .Select(field => (string)field.GetValue(null))
                .ToList();
        }
    }
}

/*
 * Maps the type names that JavaScriptSerializer reads from and writes to "__type" entries, so DOM
 * JSON can be rebuilt into concrete classes. ResolveType first tries Type.GetType with the bare
 * name. If that fails, it walks candidate assembly names made by cutting the name at each dot from
 * the right. It accepts a result only when the type's full name begins with the prefix it checks.
 * ResolveTypeId writes the full name back.
 */
using System;
using System.Web.Script.Serialization;

namespace Syncfusion.Dashboard.Web.Serialization.Utility
{
    /// <summary>
    /// DBRDTypeResolver class.
    /// </summary>
    public class DBRDTypeResolver : JavaScriptTypeResolver
    {
        /// <summary>
        /// ResolveType method.
        /// </summary>
        /// <param name="id">id</param>
        /// <returns></returns>
        public override Type ResolveType(string id)
        {         
            // Example: if "A.B.Foo" is not found directly, the walk tries "A.B.Foo,A.B", then
            // "A.B.Foo,A", and then stops with null because "A" has no dot left.
            Type type = (Type.GetType(id)) ?? GetTypeFromDiffAssembly(id, id);
            // A type outside the checked prefix comes back null even when it was found.
            return type != null && type.FullName != null && type.FullName.StartsWith("Syncfusion.", StringComparison.Ordinal) ? type : null;
        }

        /// <summary>
        /// ResolveTypeId method.
        /// </summary>
        /// <param name="type">type</param>
        /// <returns></returns>
        public override string ResolveTypeId(Type type)
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }
            return type.FullName;
        }

        /// <summary>
        /// GetTypeFromDiffAssembly method.
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="assembly">assembly</param>
        /// <returns></returns>
        public Type GetTypeFromDiffAssembly(string id, string assembly)
        {
            Type ty = null;
            // A candidate with no dot left ends the walk, so a name without any dot resolves only
            // through the direct Type.GetType call.
            if (assembly.LastIndexOf('.') < 0)
            {
                return ty;
            }
            assembly = assembly.Substring(0, assembly.LastIndexOf('.'));
            ty = Type.GetType(string.Format("{0},{1}", id, assembly));
            if (ty == null && !string.IsNullOrEmpty(assembly))
            {
                return this.GetTypeFromDiffAssembly(id, assembly);
            }
            else
            {
                return ty;
            }
        }
    }
}

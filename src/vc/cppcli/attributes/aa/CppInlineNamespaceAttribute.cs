/*
 * Assembly-level marker attribute that may be applied more than once; the constructor keeps its
 * namespace-name argument only in the attribute metadata.
 */
using System;

namespace vc.cppcli.attributes.aa
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal class CppInlineNamespaceAttribute : Attribute
    {
        public CppInlineNamespaceAttribute( string namespaceName )
        {

        }
    }
}

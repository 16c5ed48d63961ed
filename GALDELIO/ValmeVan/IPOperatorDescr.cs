/*
 * A plain holder that pairs an operator's type name with its role name.
 */
using System;

namespace ValmeVan
{
    public class IPOperatorDescr
    {
        public String m_strTypeName;
        public String m_strRoleName;

    };
}

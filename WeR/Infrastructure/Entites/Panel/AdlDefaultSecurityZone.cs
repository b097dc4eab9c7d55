/*
 * Holds a row id and whether detection in the zone clears a possible fall.
 */
using WeR.Infrastructure.Interfaces.Panel;

namespace WeR.Infrastructure.Entites.Panel
{
    public class AdlDefaultSecurityZone : IDefaultSecurityZone
    {
        public int DbRowId { get; set; }

        public bool ClearPossibleFall { get; set; }
    }
}

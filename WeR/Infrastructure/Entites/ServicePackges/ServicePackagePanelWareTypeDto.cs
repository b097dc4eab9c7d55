/*
 * Carries a single panel service package value and nothing else.
 */
using LORRITOR.Zeus.Core.Model.Enums;

namespace WeR.Infrastructure.Entites.ServicePackges
{
    public class ServicePackagePanelWareTypeDto
    {
        public PanelServicePackages PanelServicePackage { get; set; }
    }
}

/*
 * Describes one drawn map region: its outline as a list of positions, a name, and HTML colors with
 * transparency values for border and fill.
 */
using System.Collections.Generic;
using Scooter.Repo.ScooterServices.Common;

namespace Scooter.Repo.Shared.ScooterServices.Common
{
    public class Area
    {
        public List<PositionDto> Points { get; set; }
        public string Name { get; set; }
        public string BorderColorHtml { get; set; }
        public decimal BorderTransparent { get; set; }
        public string BackGroundColorHtml { get; set; }
        public decimal BackGroundTransparent { get; set; }
    }
}

/*
 * Returns a list of map areas from the service, along with error details.
 */
using System.Collections.Generic;
using Scooter.Repo.ScooterServices.Common;
using Scooter.Repo.Shared.ScooterServices.Common;

namespace Scooter.Repo.Shared.ScooterServices.Areas
{
    public class GetAreasResponse
    {
        public List<Area> Areas { get; set; }
        public ErrorInfo ErrorInfo { get; set; }

    }
}

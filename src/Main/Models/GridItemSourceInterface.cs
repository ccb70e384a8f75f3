/*
 * Contract for anything that supplies a list of grid items.
 */
using System.Collections.Generic;

namespace IxviDor.Main.Models
{
    public interface GridItemSourceInterface
    {
        List<GridItemInterface> GetGridItems();
    }
}

/*
 * Contract for an item placed in a grid, with a settable span.
 */
using System;

namespace IxviDor.Main.Models
{
    public interface GridItemInterface
    {
        int Span { get; set; }
    }
}

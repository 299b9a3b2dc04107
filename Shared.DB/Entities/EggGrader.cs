/*
 * Egg grader settings: whether it has an accumulator and its track count.
 */
namespace Shared.Data.Entities;

public class EggGrader : BaseEntity
{
    public bool HasAccumulator { get; set; }
    public int NumTracks { get; set; }
}

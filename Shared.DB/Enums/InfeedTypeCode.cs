/*
 * Kinds of infeed for a production run supply; InfeedType gives each a display name.
 */
namespace Shared.Data.Enums;

public enum InfeedTypeCode
{
    DailyLotSource,
    EggSource
}

/*
 * Pairs each infeed type code with its display name; List builds a new list on every call.
 */
using Shared.Data.Enums;

namespace Data.Entities.Models;

public record InfeedType(InfeedTypeCode Code, string Name)
{
    public static List<InfeedType> List() =>
    [
        new(InfeedTypeCode.DailyLotSource, "Lote Diário"),
        new(InfeedTypeCode.EggSource, "Proveniência")
    ];
}

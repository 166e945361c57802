/*
 * Three guest states with no explicit values, so they are 0, 1 and 2 in the order declared.
 */
namespace Reception.Bussiness
{
    public enum EnumGuestState { LitteleSingle, ScanSingle, ReservedScan }
}

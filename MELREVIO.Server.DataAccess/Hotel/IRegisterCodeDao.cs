/*
 * Defines a single lookup that maps a code string to a register code string.
 */
namespace MELREVIO.Server.DataAccess.Hotel
{
    public interface IRegisterCodeDao

    {
        string GetRegisterCode(string code);
    }
}

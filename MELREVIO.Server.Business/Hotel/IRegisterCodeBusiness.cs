/*
 * One method, GetRegisterCode, takes a code string and returns a string.
 */
namespace MELREVIO.Server.Business.Hotel
{
    public interface IRegisterCodeBusiness
    {
        string GetRegisterCode(string code);
    }
}

using System.Collections.Generic;
using MELREVIO.Server.NewModel.ApiPolice;

namespace MELREVIO.Server.DataAccess.ApiPolice
{
    /// <summary>
    /// IJkGuest
    /// </summary>
    public interface IJkGuestDao
    {
  
        /// <summary>
        /// loadJkGuest IJkGuestt By bill
        /// </summary> 
        List<JkGuest> SearchJkGuest(JkGuest JkGuest);

        /// <summary>
        /// Delete order
        /// </summary> 
        bool DeleteJkGuest(JkGuest JkGuest);

        /// <summary>
        /// update JkGuest
        /// </summary> 
        bool UpdateJkGuest(JkGuest JkGuest);

        /// <summary>
        /// save JkGuest
        /// </summary> 
        bool SaveJkGuest(JkGuest JkGuest);
    }
}

using System.Windows;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Common.Xml;
using RoomManager.View;
using Model.Dao.UserDao;
using Model.Dao.BasicDao;
using Model.Dao.HotelDao;
using Model.Dao.RoomDao;
using Common;
using Model.CommonModels;
using Common.Control;
using Model.RoomService;
using Common.Event;
using Model.ServiceConnet;
using Model;
using Telerik.Windows.Controls;



namespace RoomManager.ViewModel
{
}

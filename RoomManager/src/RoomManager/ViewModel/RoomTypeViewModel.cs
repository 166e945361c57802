using System.Windows;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using RoomManager.View;
using Common;
using Common.Control;
using Model.RoomService;
using Common.Event;
using Model;
using Telerik.Windows.Controls;



namespace RoomManager.ViewModel
{
}

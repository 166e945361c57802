// 几个部件按简名引用、而其 using 所列命名空间（已无）中原有的类型：在此给全项目一个别名
global using WechatAPI = MELREVIO.Server.Common.WeChatPay.WechatAPI;
global using BigMemberTypeByIntegal = MELREVIO.Server.NewModel.ThirdMember.BigMemberTypeByIntegal;
global using TRHourRoom = MELREVIO.Server.Models.Room.TRHourRoom;
global using TRSpecialRoom = MELREVIO.Server.Models.Room.TRSpecialRoom;
global using TRRoomType = MELREVIO.Server.Models.Room.TRRoomType;

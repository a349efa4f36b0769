/*
 * Declares the enumerations for cargo classes, box types, coefficient types, dispatch settings,
 * contract categories, form views and formation plans. The enums marked [Flags] are bit masks that
 * callers combine with | and test with &. The others take one value at a time.
 */
using System;

namespace FenviTo
{
	[Flags]
	internal enum CargoClassEnum
	{
		Empty = 0x0,
		BulkCargo = 0x1,
		PerishableCargo = 0x2,
		OversizedCargo = 0x4,
		DangerousCargo = 0x8,
		PreсoolingCargo = 0x10,
	}

	[Flags]
	internal enum BoxTypeEnum
	{
		Unknown = 0x0,
		Universal = 0x1,
		Tank = 0x2,
		Refrigerator = 0x4,
		Transporter = 0x8,
		Hopper = 0x10,
		Platform = 0x20,

		ContainerSmall = 0x100,
		ContainerMiddle = 0x200,
		ContainerLarge = 0x400,
		/// <summary>
		/// 0x300 is ContainerSmall | ContainerMiddle (0x100 | 0x200), so
		/// HasFlag(ContainerMiddleSmall) is true only when both bits are set.
		/// </summary>
		ContainerMiddleSmall = 0x300,

		Wagon = 0x1000,
		Container = 0x2000,
		Locomotive = 0x4000,
	}

	internal enum CoeffTypeEnum
	{
		None = 0x0,
		TariffModify = 0x180,
		TariffVat = 0x280,
		Primary = 0x380,
		Secondary = 0x480,
		OverSumm = 0x580,
		Never = 0xFF80,
	}

	public enum DispatchLocomotiveEnum
	{
		Empty = 0,
		Default = 1,
		OwnDiesel = 2,
		OwnElectric = 4,
		RwLocomotive = 8,
		RwDiesel = 0x10,
		RwElectric = 0x20,
	}

	/// <summary>
	/// Numbering starts at 1, so default(DispatchSpeedEnum), which is 0, matches no named member.
	/// </summary>
	public enum DispatchSpeedEnum
	{
		Freight = 1,
		High = 2,
		Passenger = 3,
	}

	public enum DispatchComeBackEnum
	{
		None = 0,
		All = 1,
		ExceptCommon = 2,
	}

	[Flags]
	public enum DispatchBaseTypeEnum
	{
		Empty = 0,
		Wagonload = 1,
		Containerload = 2,
	}

	/// <summary>
	/// Backed by long, with each member on its own bit, so a combination such as WagonLoad |
	/// ContainerLargeLoad gives 1 | 4 = 5.
	/// </summary>
	[Flags]
	public enum DispatchTypeIdEnum : long
	{
		WagonLoad = 1,
		WagonEmpty = 2,
		ContainerLargeLoad = 4,
		ContainerLargeEmpty = 8,
		WagonClutch = 16,
		WagonRsAxises = 32,
		ContainerMiddleLoad = 64,
		ContainerMiddleEmpty = 128,
		WagonCargoSet = 256,
	}

	internal enum DispathCategoryContractsEnum
	{
		None = 0,
		CarriageRsAxises = 1,
		WagonSingle = 2,
		Route = 3,
		ContainerFull = 4,
		ContainerEmpty = 5,
		WagonGroup = 6,
		ContainerGroupeSpecial = 7,
		ContainerSet = 8,
		ContainerOwners = 9,
		Adhesive = 10,
		NonUsed = 11,
		ContainerRoute = 14,
		ContainerGroupe = 15,
		TrainFormation = 16,
	}

	[Flags]
	internal enum FormViewEnum
	{
		None = 0x0,
		Short = 0x1,
		Full = 0x2,
		/// <summary>
		/// All is Short | Full, that is 1 | 2 = 3.
		/// </summary>
		All = 0x3,
	}

	public enum FormationPlanEnum
	{
		Shortest = 0,
		Wagon = 1,
		LargeContainer = 2,
		MiddleContainer = 3,
	}
}

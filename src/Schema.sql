-- The device database of the Signs module, in SQL Server Compact types, which SQLite takes too.
-- Statements are split at each semicolon. _cgWorkOrders belongs to the work-orders module and is not created here.

CREATE TABLE _cgSigns (
    _cgSignsOid int PRIMARY KEY,
    _ID nvarchar(50),
    _STREETNAME nvarchar(100),
    _HOUSENUM float,
    _MUTCDCode nvarchar(50),
    _SupportID nvarchar(50),
    _SupportType nvarchar(100),
    _BaseType nvarchar(100),
    _SupportSize nvarchar(100),
    _SupportLength float,
    _SupportLength_unit nvarchar(20),
    _RouteAhead nvarchar(100),
    _RouteBack nvarchar(100),
    _Position nvarchar(100),
    _Offset float,
    _Offset_unit nvarchar(20),
    _DistanceAhead float,
    _DistanceAhead_unit nvarchar(20),
    _DistanceBack float,
    _DistanceBack_unit nvarchar(20),
    _X float,
    _Y float,
    _SizeHeight float,
    _SizeHeight_unit nvarchar(20),
    _SizeWidth float,
    _SizeWidth_unit nvarchar(20),
    _Legend nvarchar(254),
    _SheetingMaterial nvarchar(100),
    _Notes ntext,
    _ApproximateInstall nvarchar(50),
    _IntersectingRouteBack nvarchar(100),
    _IntersectingRouteAhead nvarchar(100),
    _TravelDirection1 nvarchar(100),
    _SupportID2 nvarchar(50),
    _MountingHeight float,
    _MountingHeight_unit nvarchar(20),
    _ReflectivePostStrip int,
    _RPSDate nvarchar(50)
);

CREATE TABLE _cgSigns_cgAttachments (
    _cgAttachmentsOid int PRIMARY KEY,
    _cgSignsOid int,
    _Attachment nvarchar(254),
    _FileDateTime nvarchar(50),
    _Notes ntext,
    captured int,
    inserted int,
    updated int
);

CREATE TABLE _cgSigns_cgEvents (
    _cgEventsOid int PRIMARY KEY,
    _cgSignsOid int,
    _Activity nvarchar(100),
    _WhenStarted nvarchar(50),
    _Completed int,
    inserted int,
    updated int
);

CREATE TABLE _cgSupports (
    _cgSupportsOid int PRIMARY KEY,
    _ID nvarchar(50),
    inserted int
);

CREATE TABLE _cgActivities (
    _cgActivitiesOid int PRIMARY KEY,
    _Activity nvarchar(100),
    _AppliesToSigns int
);

CREATE TABLE _cgMUTCDCodes (
    _cgMUTCDCodesOid int PRIMARY KEY,
    _MUTCDCode nvarchar(50),
    _Height float,
    _Height_unit nvarchar(20),
    _Width float,
    _Width_unit nvarchar(20),
    _CodeDescription nvarchar(254),
    _Favorite int,
    _Attachment nvarchar(254)
);

CREATE TABLE _cgRoutes (
    _cgRoutesOid int PRIMARY KEY,
    _STREETNAME nvarchar(100)
);

CREATE TABLE _cgWorkOrdersLookup (
    _cgWorkOrdersOid int PRIMARY KEY,
    _ID nvarchar(50),
    _HOUSENUM float,
    _STREETNAME nvarchar(100),
    _Issue nvarchar(100),
    _Priority nvarchar(100),
    _AssignedTo nvarchar(100),
    _Department nvarchar(100),
    _Activity nvarchar(100),
    _StartDateActual nvarchar(50),
    _StopDateActual nvarchar(50),
    _Status nvarchar(100)
);

CREATE TABLE _cgBaseTypes (_cgBaseTypesOid int PRIMARY KEY, _BaseType nvarchar(100));
CREATE TABLE _cgDirections (_cgDirectionsOid int PRIMARY KEY, _Direction nvarchar(100));
CREATE TABLE _cgSignOverallRatings (_cgSignOverallRatingsOid int PRIMARY KEY, _Rating nvarchar(100));
CREATE TABLE _cgSignPositions (_cgSignPositionsOid int PRIMARY KEY, _Position nvarchar(100));
CREATE TABLE _cgSignSheetingMaterials (_cgSignSheetingMaterialsOid int PRIMARY KEY, _SheetingMaterial nvarchar(100));
CREATE TABLE _cgSignSupportSizes (_cgSignSupportSizesOid int PRIMARY KEY, _SupportSize nvarchar(100));
CREATE TABLE _cgSignSupportTypes (_cgSignSupportTypesOid int PRIMARY KEY, _SupportType nvarchar(100));
CREATE TABLE _cgSignWhy (_cgSignWhyOid int PRIMARY KEY, _Why nvarchar(100));
CREATE TABLE _cgWho (_cgWhoOid int PRIMARY KEY, _Who nvarchar(100));

-- The next IDs that AutonumberField gives, by name (such as New_cgSupports).
CREATE TABLE _Autonumbers (
    _Name nvarchar(100) PRIMARY KEY,
    _NextID int
);

namespace EvsaTra.Styles {

    /// <summary>
    /// A static class cannot be instantiated or inherited, and const fields are implicitly static,
    /// so every member is read as Icons.Name. C# const values are copied into each referencing call
    /// site at compile time. If you change a value here, any other assembly that uses it keeps the
    /// old character until that assembly is rebuilt. Declaration order has no runtime effect. It
    /// only matters for finding things while editing.
    /// </summary>
    public static class Icons {

        /// <summary>
        /// Holds the same code point as IconFaImage and IconMatNoAccounts. All three compare equal
        /// with == and string.Equals. Code that maps characters back to names, for example by
        /// reflecting over this class's fields, gets three candidates for this one value. What
        /// appears on screen depends only on the font in use, not on which of the three names was
        /// written.
        /// </summary>
        public const string IconFaPictureO = "\uF03E";

        /// <summary>
        /// Shares its value with IconMatFacebook. Drawn in one font it shows one picture, drawn in
        /// another it shows something unrelated. Pick the constant that matches the font the label
        /// uses, because the compiler cannot catch a mismatch: both names are plain strings.
        /// </summary>
        public const string IconFaUserPlus = "\uF234";

        /// <summary>
        /// Holds the same value as IconGCamera. Because of this, the name IconGCamera does not
        /// point to a different glyph from this one in any font; both strings are identical.
        /// Swapping one for the other changes nothing on screen.
        /// </summary>
        public const string IconFaCheckSquareO = "\uF046";

        /// <summary>
        /// Equal in value to IconMatReviews. It differs from IconMatChevronRight, whose code point
        /// is elsewhere. Two constants with nearly matching names can therefore render quite
        /// differently, and each only looks right in its own font.
        /// </summary>
        public const string IconFaChevronRight = "\uF054";

        /// <summary>
        /// No other constant here shares this code point.
        /// </summary>
        public const string IconFaMicroChip = "\uF2DB";

        /// <summary>
        /// Distinct from IconMatBluetooth and the other Bluetooth-named Mat entries, which all use
        /// code points in the E1xx and EFxx ranges instead.
        /// </summary>
        public const string IconFaBluetooth = "\uF293";

        /// <summary>
        /// Same value as IconMatEarbuds. It is not equal to IconGEnvelope or IconMatEmail. Each of
        /// those has its own code point, so the three envelope-like names are not interchangeable.
        /// </summary>
        public const string IconFaEnvelopeO = "\uF003";

        /// <summary>
        /// Has a different value from IconMatApple. Both names exist side by side, and neither
        /// string can stand in for the other, since each code point only means something in its
        /// matching font.
        /// </summary>
        public const string IconFaApple = "\uF179";

        /// <summary>
        /// Different code point from IconMatAndroid. As with the Apple pair, each constant belongs
        /// to its own font's numbering.
        /// </summary>
        public const string IconFaAndroid = "\uF17B";

        /// <summary>
        /// Shares its value with IconMatGppBad. A switch statement cannot list both as case labels:
        /// the C# compiler rejects two case labels with equal constant values.
        /// </summary>
        public const string IconFaSignal = "\uF012";

        /// <summary>
        /// Equal to IconMatMapsHomeWork. It is not equal to IconGCamera or IconMatCamera. The
        /// camera-named constants span three unrelated code points.
        /// </summary>
        public const string IconFaCamera = "\uF030";

        /// <summary>
        /// No other constant here has this value. The neighbouring sign-in value differs by five.
        /// </summary>
        public const string IconFaSignOut = "\uF08B";

        /// <summary>
        /// Same code point as IconMatDownload. It is unrelated to IconMatLogin and IconMatLogout,
        /// which carry their own values in the Mat block.
        /// </summary>
        public const string IconFaSignIn = "\uF090";

        /// <summary>
        /// Starts an unprefixed run of consecutive code points. The run continues through
        /// IconSMountains and IconMotorbike and on into the S-prefixed stopwatch, gauge and step
        /// names. Worked example: U+E600 plus 9 gives U+E609, which is IconElliptical, and U+E613
        /// is IconSStep, closing the run. A new entry added here should take an unused value unless
        /// it is meant to share a glyph.
        /// </summary>
        public const string IconSwim = "\uE600";

        /// <summary>
        /// Unique value. Note it differs from IconMatPedalBike and IconMatDirectionsBike, which use
        /// other code points.
        /// </summary>
        public const string IconRacingbike = "\uE601";

        /// <summary>
        /// Differs from IconMatHiking, whose code point sits in the E5xx range.
        /// </summary>
        public const string IconHike = "\uE602";

        public const string IconMountainbike = "\uE603";

        /// <summary>
        /// Differs from IconMatDirectionsRun. Only this value belongs to the unprefixed run.
        /// </summary>
        public const string IconRunning = "\uE604";

        public const string IconBike = "\uE605";

        public const string IconSkating = "\uE606";

        /// <summary>
        /// Differs from IconMatNordicWalking, which has its own value in the Mat block.
        /// </summary>
        public const string IconNordicwalking = "\uE607";

        /// <summary>
        /// Differs from IconMatDirectionsWalk.
        /// </summary>
        public const string IconWalking = "\uE608";

        /// <summary>
        /// Holds the same value as IconMatNewLabel. The unprefixed run and the Mat block overlap at
        /// several points like this, so a character taken from a rendered string cannot be mapped
        /// back to a single constant.
        /// </summary>
        public const string IconElliptical = "\uE609";

        /// <summary>
        /// Unique in this class. It does not match IconMatDownhillSkiing, whose code point lies
        /// elsewhere.
        /// </summary>
        public const string IconCrosscountryskiing = "\uE60A";

        /// <summary>
        /// No other constant here shares this value.
        /// </summary>
        public const string IconSpinning = "\uE60B";

        public const string IconSkialpin = "\uE60C";

        /// <summary>
        /// Ends the unprefixed part of the run at U+E60D. The next value is taken by IconMotorbike.
        /// </summary>
        public const string IconSMountains = "\uE60D";

        /// <summary>
        /// Same code point as IconMatAdb. It differs from IconMatMotorcycle and IconMatTwoWheeler,
        /// each of which has its own value.
        /// </summary>
        public const string IconMotorbike = "\uE60E";

        /// <summary>
        /// Equal to IconMatBluetoothAudio. The stopwatch-named entries are not one contiguous
        /// group: the first two sit in the run at U+E60F and U+E610, while IconSStopwatch3 lands at
        /// U+E612, after IconSGauge.
        /// </summary>
        public const string IconSStoppwatch1 = "\uE60F";

        /// <summary>
        /// Shares its value with IconMatDiscFull.
        /// </summary>
        public const string IconSStoppwatch2 = "\uE610";

        /// <summary>
        /// Three names hold this code point: this one, IconMatDoNotDisturbAlt and
        /// IconMatDndForwardslash. A Dictionary&lt;string, T&gt; built from all three would throw
        /// ArgumentException on the second Add, because the keys compare equal.
        /// </summary>
        public const string IconSGauge = "\uE611";

        /// <summary>
        /// Equal to IconMatDoNotDisturb, which is the neighbour of the three-way group above by one
        /// code point.
        /// </summary>
        public const string IconSStopwatch3 = "\uE612";

        /// <summary>
        /// Same code point as IconMatDriveEta. It closes the consecutive run that began at
        /// IconSwim.
        /// </summary>
        public const string IconSStep = "\uE613";

        /// <summary>
        /// Opens a second S-prefixed set that covers U+E900 to U+E907. The declaration order does
        /// not follow the numbers: U+E901 comes first, then U+E903, U+E904, U+E907, U+E902, U+E900,
        /// U+E906 and U+E905. Six of these eight collide with Mat entries. Only this one and
        /// IconSSnowshoeing have no Mat counterpart.
        /// </summary>
        public const string IconSCar = "\uE901";

        /// <summary>
        /// Shares its value with IconMatEventSeat.
        /// </summary>
        public const string IconSHorseriding = "\uE903";

        /// <summary>
        /// Equal to IconMatFlightLand. It is not equal to IconMatRollerSkating, despite the similar
        /// subject.
        /// </summary>
        public const string IconSInlineskating = "\uE904";

        /// <summary>
        /// No other constant here holds this value. IconMatSnowshoeing uses a different code point
        /// in the E5xx range.
        /// </summary>
        public const string IconSSnowshoeing = "\uE907";

        /// <summary>
        /// Same code point as IconMatHttp. It is not IconMatIceSkating, which is elsewhere.
        /// </summary>
        public const string IconSIceskating = "\uE902";

        /// <summary>
        /// Equal to IconMatZoomOut. It sits at the lowest value of this set, U+E900, though it is
        /// declared sixth.
        /// </summary>
        public const string IconSKickbike = "\uE900";

        /// <summary>
        /// Shares its value with IconMatPlayForWork. It differs from IconMatGolfCourse and
        /// IconMatSportsGolf.
        /// </summary>
        public const string IconSGolf = "\uE906";

        /// <summary>
        /// Equal to IconMatFlightTakeoff. It differs from IconMatSnowboarding. It is the last of
        /// the eight S-prefixed values in the E90x range.
        /// </summary>
        public const string IconSSnowboard = "\uE905";

        /// <summary>
        /// Same code point as IconMatArtTrack. It is not equal to IconFaPictureO or IconMatImage,
        /// so the picture-named constants here map to at least three separate values.
        /// </summary>
        public const string IconGPicture = "\uE060";

        /// <summary>
        /// Different from IconMatDashboard. Neither can replace the other without changing what is
        /// drawn.
        /// </summary>
        public const string IconGDashboard = "\uE141";

        /// <summary>
        /// Shares its value with IconMatAirplay.
        /// </summary>
        public const string IconGRecords = "\uE055";

        /// <summary>
        /// Distinct from IconMatFeed and IconMatRssFeed. Three feed-named constants carry three
        /// different code points.
        /// </summary>
        public const string IconFaFeed = "\uF0C0";

        /// <summary>
        /// Identical to IconFaPictureO, and also to IconMatNoAccounts. In a switch over an icon
        /// string, only one of these three names can appear as a case label. The other two would be
        /// rejected as duplicate labels.
        /// </summary>
        public const string IconFaImage = "\uF03E";

        /// <summary>
        /// Different value from IconMatMap.
        /// </summary>
        public const string IconFaMap = "\uF278";

        /// <summary>
        /// Equal to IconMatAlbum. It differs from IconMatSettings.
        /// </summary>
        public const string IconGSettings = "\uE019";

        /// <summary>
        /// Distinct from IconMatBugReport.
        /// </summary>
        public const string IconFaBug = "\uF188";

        /// <summary>
        /// Same code point as IconMatHighQuality.
        /// </summary>
        public const string IconGStreet = "\uE024";

        /// <summary>
        /// Shares its value with IconMatHearing. It is not equal to IconMatAccessTime or
        /// IconMatSchedule.
        /// </summary>
        public const string IconGTime = "\uE023";

        /// <summary>
        /// This value and IconGArrowDown are adjacent, U+E093 and U+E094. Neither equals any of the
        /// Mat arrow constants.
        /// </summary>
        public const string IconGArrowUp = "\uE093";

        public const string IconGArrowDown = "\uE094";

        /// <summary>
        /// Three names hold this code point: this one, IconMatLibraryMusic and
        /// IconMatMyLibraryMusic. It differs from IconMatRepeat.
        /// </summary>
        public const string IconGRepeat = "\uE030";

        /// <summary>
        /// Equal to IconMatLink.
        /// </summary>
        public const string IconGOther = "\uE157";

        /// <summary>
        /// Unique among the constants shown.
        /// </summary>
        public const string IconGWrench = "\uE136";

        /// <summary>
        /// Distinct from every IconMatCalendar* entry and from IconMatEvent.
        /// </summary>
        public const string IconGCalendar = "\uE109";

        /// <summary>
        /// IconGPlay, IconGPause and IconGStop sit at consecutive values from U+E072 to U+E074.
        /// Each of them also collides with a Mat entry. This one equals IconMat4K, and none equals
        /// IconMatPlayArrow, IconMatPause or IconMatStop.
        /// </summary>
        public const string IconGPlay = "\uE072";

        /// <summary>
        /// Same code point as IconMatMissedVideoCall.
        /// </summary>
        public const string IconGPause = "\uE073";

        /// <summary>
        /// Equal to IconMatControlCamera.
        /// </summary>
        public const string IconGStop = "\uE074";

        /// <summary>
        /// The only value outside the Private Use Area. It is a standard assigned Unicode
        /// character, so it has a defined meaning in ordinary text fonts as well, unlike every
        /// other constant here.
        /// </summary>
        public const string IconGEnvelope = "\u2709";

        /// <summary>
        /// Unique among the constants shown. It differs from IconMatPublic and IconMatLanguage.
        /// </summary>
        public const string IconGGlobe = "\uE135";

        /// <summary>
        /// Shares its value with IconMatNewReleases. It is not equal to IconMatRefresh.
        /// </summary>
        public const string IconGRefresh = "\uE031";

        /// <summary>
        /// Same code point as IconMatFormatAlignJustify. It differs from IconMatMoreVert.
        /// </summary>
        public const string IconGOptionVertical = "\uE235";

        /// <summary>
        /// Equal to IconMatRoofing.
        /// </summary>
        public const string IconFaLineChart = "\uF201";

        /// <summary>
        /// Shares its value with IconMat6FtApart.
        /// </summary>
        public const string IconFaHeartrate = "\uF21E";

        /// <summary>
        /// Same code point as IconMatLtePlusMobiledata. It differs from IconMatBook.
        /// </summary>
        public const string IconFaBook = "\uF02D";

        /// <summary>
        /// IconFaStar and IconFaStarO are adjacent values, U+F005 and U+F006. They match
        /// IconMatEdgesensorHigh and IconMatEdgesensorLow respectively. IconFaStarHalfO is not
        /// adjacent to them and matches no other constant.
        /// </summary>
        public const string IconFaStar = "\uF005";

        public const string IconFaStarO = "\uF006";

        public const string IconFaStarHalfO = "\uF123";

        /// <summary>
        /// The S-prefixed values from here through IconSDash fall in the E61F to E627 range, which
        /// the Mat block also uses. This one equals IconMatSdCard.
        /// </summary>
        public const string IconSWind = "\uE623";

        /// <summary>
        /// Equal to IconMatPhoneMissed.
        /// </summary>
        public const string IconSPremium = "\uE61F";

        /// <summary>
        /// Same code point as IconMatSms.
        /// </summary>
        public const string IconSTemp = "\uE625";

        /// <summary>
        /// Unique among the constants shown.
        /// </summary>
        public const string IconGKcal = "\uE104";

        /// <summary>
        /// Unique among the constants shown.
        /// </summary>
        public const string IconGTrainingstress = "\uE007";

        /// <summary>
        /// IconGScaledpower, IconGPower and IconMatSelectAll are the same string. Comparing an icon
        /// string against IconGPower therefore also matches a label built from IconGScaledpower.
        /// </summary>
        public const string IconGScaledpower = "\uE162";

        public const string IconGPower = "\uE162";

        /// <summary>
        /// Equal to IconMatFiberSmartRecord.
        /// </summary>
        public const string IconGMarker = "\uE062";

        /// <summary>
        /// Shares its value with IconMatTimer10Select. It differs from IconMatShoppingCart and
        /// IconMatAddShoppingCart.
        /// </summary>
        public const string IconFaCart = "\uF07A";

        /// <summary>
        /// Same code point as IconMatSync.
        /// </summary>
        public const string IconSScaleUnbalanced = "\uE627";

        /// <summary>
        /// Equal to IconMatSimCardAlert.
        /// </summary>
        public const string IconSDash = "\uE624";

        /// <summary>
        /// Identical to IconFaCheckSquareO, and not equal to IconFaCamera or IconMatCamera. A label
        /// built from this constant shows whatever that code point is in the chosen font.
        /// </summary>
        public const string IconGCamera = "\uF046";

        /// <summary>
        /// The Mat-prefixed block starts here. It is grouped by the first character of the name:
        /// digits first, then A through Z. Within each group, names mostly run from the end of the
        /// alphabet back toward the start. Numbered names often have consecutive values. Worked
        /// example: IconMat10Mp is U+E952 and IconMat19Mp is U+E95B, nine code points higher.
        /// </summary>
        public const string IconMat123 = "\uEB8D";

        public const string IconMat360 = "\uE577";

        public const string IconMat1XMobiledata = "\uEFCD";

        public const string IconMat1KPlus = "\uE95D";

        public const string IconMat1K = "\uE95C";

        public const string IconMat19Mp = "\uE95B";

        public const string IconMat18Mp = "\uE95A";

        public const string IconMat17Mp = "\uE959";

        public const string IconMat16Mp = "\uE958";

        public const string IconMat15Mp = "\uE957";

        public const string IconMat14Mp = "\uE956";

        public const string IconMat13Mp = "\uE955";

        public const string IconMat12Mp = "\uE954";

        public const string IconMat11Mp = "\uE953";

        public const string IconMat10Mp = "\uE952";

        public const string IconMat10K = "\uE951";

        public const string IconMat2KPlus = "\uE964";

        public const string IconMat24Mp = "\uE962";

        public const string IconMat23Mp = "\uE961";

        public const string IconMat22Mp = "\uE960";

        public const string IconMat21Mp = "\uE95F";

        public const string IconMat20Mp = "\uE95E";

        /// <summary>
        /// Mat2Mp is U+E965, but Mat3Mp is U+E968 and not U+E966. The K and K-plus entries sit
        /// between the Mp values, so a megapixel count cannot be turned into a code point by simple
        /// addition.
        /// </summary>
        public const string IconMat2Mp = "\uE965";

        public const string IconMat2K = "\uE963";

        public const string IconMat3P = "\uEFD1";

        public const string IconMat3Mp = "\uE968";

        public const string IconMat3KPlus = "\uE967";

        public const string IconMat3K = "\uE966";

        public const string IconMat3GMobiledata = "\uEFD0";

        public const string IconMat3DRotation = "\uE84D";

        public const string IconMat30FpsSelect = "\uEFCF";

        public const string IconMat30Fps = "\uEFCE";

        public const string IconMat4Mp = "\uE96A";

        public const string IconMat4KPlus = "\uE969";

        /// <summary>
        /// Breaks the pattern of its neighbours. Mat4KPlus is U+E969 and Mat5K is U+E96B, but this
        /// value equals IconGPlay. A loop that assumed the K entries were evenly spaced would land
        /// on the wrong glyph here.
        /// </summary>
        public const string IconMat4K = "\uE072";

        public const string IconMat4GPlusMobiledata = "\uEFD3";

        public const string IconMat4GMobiledata = "\uEFD2";

        public const string IconMat5Mp = "\uE96D";

        public const string IconMat5KPlus = "\uE96C";

        public const string IconMat5K = "\uE96B";

        public const string IconMat5G = "\uEF38";

        public const string IconMat6Mp = "\uE970";

        public const string IconMat6KPlus = "\uE96F";

        public const string IconMat6K = "\uE96E";

        /// <summary>
        /// Equal to IconFaHeartrate.
        /// </summary>
        public const string IconMat6FtApart = "\uF21E";

        public const string IconMat60FpsSelect = "\uEFD5";

        public const string IconMat60Fps = "\uEFD4";

        public const string IconMat7KPlus = "\uE972";

        public const string IconMat7Mp = "\uE973";

        public const string IconMat7K = "\uE971";

        public const string IconMat8KPlus = "\uE975";

        public const string IconMat8Mp = "\uE976";

        public const string IconMat8K = "\uE974";

        public const string IconMat9KPlus = "\uE978";

        public const string IconMat9Mp = "\uE979";

        public const string IconMat9K = "\uE977";

        /// <summary>
        /// Opens the A group of the Mat block. As with the other groups, the order here only helps
        /// when searching by eye, because the compiler does not care about position.
        /// </summary>
        public const string IconMatAvTimer = "\uE01B";

        public const string IconMatAutorenew = "\uE863";

        public const string IconMatAutofpsSelect = "\uEFDC";

        public const string IconMatAutoStories = "\uE666";

        public const string IconMatAutoMode = "\uEC20";

        public const string IconMatAutoGraph = "\uE4FB";

        public const string IconMatAutoFixOff = "\uE665";

        public const string IconMatAutoFixNormal = "\uE664";

        public const string IconMatAutoFixHigh = "\uE663";

        public const string IconMatAutoDelete = "\uEA4C";

        public const string IconMatAutoAwesomeMotion = "\uE661";

        public const string IconMatAutoAwesomeMosaic = "\uE660";

        public const string IconMatAutoAwesome = "\uE65F";

        public const string IconMatAudiotrack = "\uE3A1";

        public const string IconMatAudioFile = "\uEB82";

        public const string IconMatAttribution = "\uEFDB";

        public const string IconMatAttractions = "\uEA52";

        public const string IconMatAttachment = "\uE2BC";

        public const string IconMatAttachMoney = "\uE227";

        public const string IconMatAttachFile = "\uE226";

        public const string IconMatAttachEmail = "\uEA5E";

        public const string IconMatAtm = "\uE573";

        public const string IconMatAssuredWorkload = "\uEB6F";

        public const string IconMatAssistantPhoto = "\uE3A0";

        public const string IconMatAssistantNavigation = "\uE989";

        public const string IconMatAssistantDirection = "\uE988";

        public const string IconMatAssistant = "\uE39F";

        public const string IconMatAssignmentTurnedIn = "\uE862";

        public const string IconMatAssignmentReturned = "\uE861";

        public const string IconMatAssignmentReturn = "\uE860";

        public const string IconMatAssignmentLate = "\uE85F";

        public const string IconMatAssignmentInd = "\uE85E";

        public const string IconMatAssignment = "\uE85D";

        public const string IconMatAssessment = "\uE85C";

        public const string IconMatAspectRatio = "\uE85B";

        public const string IconMatArticle = "\uEF42";

        /// <summary>
        /// Same code point as IconGPicture.
        /// </summary>
        public const string IconMatArtTrack = "\uE060";

        public const string IconMatArrowUpward = "\uE5D8";

        public const string IconMatArrowRightAlt = "\uE941";

        public const string IconMatArrowRight = "\uE5DF";

        public const string IconMatArrowLeft = "\uE5DE";

        public const string IconMatArrowForwardIos = "\uE5E1";

        public const string IconMatArrowForward = "\uE5C8";

        public const string IconMatArrowDropUp = "\uE5C7";

        public const string IconMatArrowDropDownCircle = "\uE5C6";

        public const string IconMatArrowDropDown = "\uE5C5";

        public const string IconMatArrowDownward = "\uE5DB";

        public const string IconMatArrowCircleUp = "\uF182";

        public const string IconMatArrowCircleRight = "\uEAAA";

        public const string IconMatArrowCircleLeft = "\uEAA7";

        public const string IconMatArrowCircleDown = "\uF181";

        public const string IconMatArrowBackIosNew = "\uE2EA";

        public const string IconMatArrowBackIos = "\uE5E0";

        public const string IconMatArrowBack = "\uE5C4";

        public const string IconMatAreaChart = "\uE770";

        public const string IconMatArchive = "\uE149";

        public const string IconMatArchitecture = "\uEA3B";

        public const string IconMatAppsOutage = "\uE7CC";

        public const string IconMatApps = "\uE5C3";

        public const string IconMatApproval = "\uE982";

        /// <summary>
        /// Differs from IconFaApple.
        /// </summary>
        public const string IconMatApple = "\uEA80";

        public const string IconMatAppShortcut = "\uEAE4";

        public const string IconMatAppSettingsAlt = "\uEF41";

        public const string IconMatAppRegistration = "\uEF40";

        public const string IconMatAppBlocking = "\uEF3F";

        public const string IconMatApi = "\uF1B7";

        public const string IconMatApartment = "\uEA40";

        public const string IconMatAod = "\uEFDA";

        public const string IconMatAnnouncement = "\uE85A";

        public const string IconMatAnimation = "\uE71C";

        /// <summary>
        /// Differs from IconFaAndroid.
        /// </summary>
        public const string IconMatAndroid = "\uE859";

        public const string IconMatAnchor = "\uF1CD";

        public const string IconMatAnalytics = "\uEF3E";

        public const string IconMatAmpStories = "\uEA13";

        public const string IconMatAlternateEmail = "\uE0E6";

        public const string IconMatAltRoute = "\uF184";

        public const string IconMatAllOut = "\uE90B";

        public const string IconMatAllInclusive = "\uEB3D";

        public const string IconMatAllInbox = "\uE97F";

        public const string IconMatAlignVerticalTop = "\uE00C";

        public const string IconMatAlignVerticalCenter = "\uE011";

        public const string IconMatAlignVerticalBottom = "\uE015";

        public const string IconMatAlignHorizontalRight = "\uE010";

        public const string IconMatAlignHorizontalLeft = "\uE00D";

        public const string IconMatAlignHorizontalCenter = "\uE00F";

        /// <summary>
        /// Equal to IconGSettings.
        /// </summary>
        public const string IconMatAlbum = "\uE019";

        public const string IconMatAlarmOn = "\uE858";

        public const string IconMatAlarmOff = "\uE857";

        public const string IconMatAlarmAdd = "\uE856";

        public const string IconMatAlarm = "\uE855";

        public const string IconMatAirportShuttle = "\uEB3C";

        /// <summary>
        /// Shares its value with IconGRecords.
        /// </summary>
        public const string IconMatAirplay = "\uE055";

        /// <summary>
        /// IconMatAirplanemodeOn and IconMatAirplanemodeActive hold the same value. So do
        /// IconMatAirplanemodeOff and IconMatAirplanemodeInactive. Either name of a pair produces
        /// the identical string.
        /// </summary>
        public const string IconMatAirplanemodeOn = "\uE195";

        public const string IconMatAirplanemodeOff = "\uE194";

        public const string IconMatAirplanemodeInactive = "\uE194";

        public const string IconMatAirplanemodeActive = "\uE195";

        public const string IconMatAirplaneTicket = "\uEFD9";

        public const string IconMatAirlines = "\uE7CA";

        public const string IconMatAirlineStops = "\uE7D0";

        public const string IconMatAirlineSeatReclineNormal = "\uE637";

        public const string IconMatAirlineSeatReclineExtra = "\uE636";

        public const string IconMatAirlineSeatLegroomReduced = "\uE635";

        public const string IconMatAirlineSeatLegroomNormal = "\uE634";

        public const string IconMatAirlineSeatLegroomExtra = "\uE633";

        public const string IconMatAirlineSeatIndividualSuite = "\uE632";

        public const string IconMatAirlineSeatFlatAngled = "\uE631";

        public const string IconMatAirlineSeatFlat = "\uE630";

        public const string IconMatAir = "\uEFD8";

        public const string IconMatAgriculture = "\uEA79";

        public const string IconMatAdsClick = "\uE762";

        public const string IconMatAdobe = "\uEA96";

        public const string IconMatAdminPanelSettings = "\uEF3D";

        public const string IconMatAdjust = "\uE39E";

        public const string IconMatAdfScanner = "\uEADA";

        public const string IconMatAddchart = "\uEF3C";

        public const string IconMatAddToQueue = "\uE05C";

        public const string IconMatAddToPhotos = "\uE39D";

        public const string IconMatAddToHomeScreen = "\uE1FE";

        public const string IconMatAddToDrive = "\uE65C";

        public const string IconMatAddTask = "\uF23A";

        public const string IconMatAddShoppingCart = "\uE854";

        public const string IconMatAddRoad = "\uEF3B";

        public const string IconMatAddReaction = "\uE1D3";

        public const string IconMatAddPhotoAlternate = "\uE43E";

        public const string IconMatAddModerator = "\uE97D";

        public const string IconMatAddLocationAlt = "\uEF3A";

        public const string IconMatAddLocation = "\uE567";

        public const string IconMatAddLink = "\uE178";

        public const string IconMatAddIcCall = "\uE97C";

        public const string IconMatAddComment = "\uE266";

        public const string IconMatAddCircleOutline = "\uE148";

        public const string IconMatAddCircle = "\uE147";

        public const string IconMatAddChart = "\uE97B";

        public const string IconMatAddCard = "\uEB86";

        public const string IconMatAddCall = "\uE0E8";

        public const string IconMatAddBusiness = "\uE729";

        public const string IconMatAddBox = "\uE146";

        public const string IconMatAddAlert = "\uE003";

        public const string IconMatAddAlarm = "\uE193";

        public const string IconMatAddAPhoto = "\uE439";

        public const string IconMatAdd = "\uE145";

        /// <summary>
        /// Same code point as IconMotorbike.
        /// </summary>
        public const string IconMatAdb = "\uE60E";

        public const string IconMatAdUnits = "\uEF39";

        public const string IconMatAccountTree = "\uE97A";

        public const string IconMatAccountCircle = "\uE853";

        public const string IconMatAccountBox = "\uE851";

        public const string IconMatAccountBalanceWallet = "\uE850";

        public const string IconMatAccountBalance = "\uE84F";

        public const string IconMatAccessibleForward = "\uE934";

        public const string IconMatAccessible = "\uE914";

        public const string IconMatAccessibilityNew = "\uE92C";

        public const string IconMatAccessibility = "\uE84E";

        public const string IconMatAccessTimeFilled = "\uEFD6";

        public const string IconMatAccessTime = "\uE192";

        public const string IconMatAccessAlarms = "\uE191";

        public const string IconMatAccessAlarm = "\uE190";

        public const string IconMatAcUnit = "\uEB3B";

        public const string IconMatAbc = "\uEB94";

        /// <summary>
        /// Opens the B group of the Mat block.
        /// </summary>
        public const string IconMatBusinessCenter = "\uEB3F";

        public const string IconMatBusiness = "\uE0AF";

        public const string IconMatBusAlert = "\uE98F";

        public const string IconMatBurstMode = "\uE43C";

        public const string IconMatBungalow = "\uE591";

        public const string IconMatBuildCircle = "\uEF48";

        public const string IconMatBuild = "\uE869";

        public const string IconMatBugReport = "\uE868";

        public const string IconMatBubbleChart = "\uE6DD";

        public const string IconMatBrush = "\uE3AE";

        public const string IconMatBrunchDining = "\uEA73";

        public const string IconMatBrowserUpdated = "\uE7CF";

        public const string IconMatBrowserNotSupported = "\uEF47";

        public const string IconMatBrowseGallery = "\uEBD1";

        public const string IconMatBrokenImage = "\uE3AD";

        public const string IconMatBrightnessMedium = "\uE1AE";

        public const string IconMatBrightnessLow = "\uE1AD";

        public const string IconMatBrightnessHigh = "\uE1AC";

        public const string IconMatBrightnessAuto = "\uE1AB";

        public const string IconMatBrightness7 = "\uE3AC";

        public const string IconMatBrightness6 = "\uE3AB";

        public const string IconMatBrightness5 = "\uE3AA";

        public const string IconMatBrightness4 = "\uE3A9";

        public const string IconMatBrightness3 = "\uE3A8";

        public const string IconMatBrightness2 = "\uE3A7";

        public const string IconMatBrightness1 = "\uE3A6";

        public const string IconMatBreakfastDining = "\uEA54";

        public const string IconMatBrandingWatermark = "\uE06B";

        public const string IconMatBoy = "\uEB67";

        public const string IconMatBorderVertical = "\uE233";

        public const string IconMatBorderTop = "\uE232";

        public const string IconMatBorderStyle = "\uE231";

        public const string IconMatBorderRight = "\uE230";

        public const string IconMatBorderOuter = "\uE22F";

        public const string IconMatBorderLeft = "\uE22E";

        public const string IconMatBorderInner = "\uE22D";

        public const string IconMatBorderHorizontal = "\uE22C";

        public const string IconMatBorderColor = "\uE22B";

        public const string IconMatBorderClear = "\uE22A";

        public const string IconMatBorderBottom = "\uE229";

        public const string IconMatBorderAll = "\uE228";

        public const string IconMatBookmarks = "\uE98B";

        public const string IconMatBookmarkRemove = "\uE59A";

        /// <summary>
        /// IconMatBookmarkOutline and IconMatBookmarkBorder are the same string.
        /// </summary>
        public const string IconMatBookmarkOutline = "\uE867";

        public const string IconMatBookmarkBorder = "\uE867";

        public const string IconMatBookmarkAdded = "\uE599";

        public const string IconMatBookmarkAdd = "\uE598";

        public const string IconMatBookmark = "\uE866";

        public const string IconMatBookOnline = "\uF217";

        public const string IconMatBook = "\uE865";

        public const string IconMatBolt = "\uEA0B";

        public const string IconMatBlurOn = "\uE3A5";

        public const string IconMatBlurOff = "\uE3A4";

        public const string IconMatBlurLinear = "\uE3A3";

        public const string IconMatBlurCircular = "\uE3A2";

        public const string IconMatBluetoothSearching = "\uE1AA";

        public const string IconMatBluetoothDrive = "\uEFE5";

        public const string IconMatBluetoothDisabled = "\uE1A9";

        public const string IconMatBluetoothConnected = "\uE1A8";

        /// <summary>
        /// Equal to IconSStoppwatch1. It differs from IconMatBluetooth and from IconFaBluetooth.
        /// </summary>
        public const string IconMatBluetoothAudio = "\uE60F";

        public const string IconMatBluetooth = "\uE1A7";

        public const string IconMatBloodtype = "\uEFE4";

        public const string IconMatBlockFlipped = "\uEF46";

        public const string IconMatBlock = "\uE14B";

        public const string IconMatBlindsClosed = "\uEC1F";

        public const string IconMatBlinds = "\uE286";

        public const string IconMatBlender = "\uEFE3";

        public const string IconMatBiotech = "\uEA3A";

        public const string IconMatBikeScooter = "\uEF45";

        public const string IconMatBento = "\uF1F4";

        public const string IconMatBeenhere = "\uE52D";

        public const string IconMatBedtimeOff = "\uEB76";

        public const string IconMatBedtime = "\uEF44";

        public const string IconMatBedroomParent = "\uEFE2";

        public const string IconMatBedroomChild = "\uEFE1";

        public const string IconMatBedroomBaby = "\uEFE0";

        public const string IconMatBed = "\uEFDF";

        public const string IconMatBeachAccess = "\uEB3E";

        public const string IconMatBatteryUnknown = "\uE1A6";

        public const string IconMatBatteryStd = "\uE1A5";

        public const string IconMatBatterySaver = "\uEFDE";

        public const string IconMatBatteryFull = "\uE1A4";

        public const string IconMatBatteryChargingFull = "\uE1A3";

        public const string IconMatBatteryAlert = "\uE19C";

        /// <summary>
        /// The battery bar counts do not map to evenly spaced values. Worked example: 0Bar is
        /// U+EBDC, 1Bar is U+EBD9, 2Bar is U+EBE0 and 6Bar is U+EBD2. So a bar count cannot be
        /// added to a base code point, and any level-to-glyph choice has to name each constant.
        /// </summary>
        public const string IconMatBattery6Bar = "\uEBD2";

        public const string IconMatBattery5Bar = "\uEBD4";

        public const string IconMatBattery4Bar = "\uEBE2";

        public const string IconMatBattery3Bar = "\uEBDD";

        public const string IconMatBattery2Bar = "\uEBE0";

        public const string IconMatBattery1Bar = "\uEBD9";

        public const string IconMatBattery0Bar = "\uEBDC";

        public const string IconMatBathtub = "\uEA41";

        public const string IconMatBathroom = "\uEFDD";

        public const string IconMatBatchPrediction = "\uF0F5";

        public const string IconMatBarChart = "\uE26B";

        public const string IconMatBallot = "\uE172";

        public const string IconMatBalcony = "\uE58F";

        public const string IconMatBalance = "\uEAF6";

        public const string IconMatBakeryDining = "\uEA53";

        public const string IconMatBadge = "\uEA67";

        public const string IconMatBackupTable = "\uEF43";

        public const string IconMatBackup = "\uE864";

        public const string IconMatBackspace = "\uE14A";

        public const string IconMatBackpack = "\uF19C";

        public const string IconMatBackHand = "\uE764";

        public const string IconMatBabyChangingStation = "\uF19B";

        /// <summary>
        /// Opens the C group of the Mat block.
        /// </summary>
        public const string IconMatCyclone = "\uEBD5";

        public const string IconMatCurtainsClosed = "\uEC1D";

        public const string IconMatCurtains = "\uEC1E";

        public const string IconMatCurrencyYuan = "\uEAF9";

        public const string IconMatCurrencyYen = "\uEAFB";

        public const string IconMatCurrencyRupee = "\uEAF7";

        public const string IconMatCurrencyRuble = "\uEAEC";

        public const string IconMatCurrencyPound = "\uEAF1";

        public const string IconMatCurrencyLira = "\uEAEF";

        public const string IconMatCurrencyFranc = "\uEAFA";

        public const string IconMatCurrencyExchange = "\uEB70";

        public const string IconMatCurrencyBitcoin = "\uEBC5";

        public const string IconMatCss = "\uEB93";

        public const string IconMatCrueltyFree = "\uE799";

        public const string IconMatCropSquare = "\uE3C6";

        public const string IconMatCropRotate = "\uE437";

        public const string IconMatCropPortrait = "\uE3C5";

        public const string IconMatCropOriginal = "\uE3C4";

        public const string IconMatCropLandscape = "\uE3C3";

        public const string IconMatCropFree = "\uE3C2";

        public const string IconMatCropDin = "\uE3C1";

        public const string IconMatCrop75 = "\uE3C0";

        public const string IconMatCrop54 = "\uE3BF";

        public const string IconMatCrop32 = "\uE3BD";

        public const string IconMatCrop169 = "\uE3BC";

        public const string IconMatCrop = "\uE3BE";

        public const string IconMatCrisisAlert = "\uEBE9";

        public const string IconMatCrib = "\uE588";

        public const string IconMatCreditScore = "\uEFF1";

        public const string IconMatCreditCardOff = "\uE4F4";

        public const string IconMatCreditCard = "\uE870";

        public const string IconMatCreateNewFolder = "\uE2CC";

        public const string IconMatCreate = "\uE150";

        public const string IconMatCountertops = "\uF1F7";

        public const string IconMatCottage = "\uE587";

        public const string IconMatCorporateFare = "\uF1D0";

        public const string IconMatCoronavirus = "\uF221";

        public const string IconMatCopyright = "\uE90C";

        public const string IconMatCopyAll = "\uE2EC";

        public const string IconMatCookie = "\uEAAC";

        public const string IconMatControlPointDuplicate = "\uE3BB";

        public const string IconMatControlPoint = "\uE3BA";

        /// <summary>
        /// Equal to IconGStop.
        /// </summary>
        public const string IconMatControlCamera = "\uE074";

        public const string IconMatContrast = "\uEB37";

        public const string IconMatContentPasteSearch = "\uEA9B";

        public const string IconMatContentPasteOff = "\uE4F8";

        public const string IconMatContentPasteGo = "\uEA8E";

        public const string IconMatContentPaste = "\uE14F";

        public const string IconMatContentCut = "\uE14E";

        public const string IconMatContentCopy = "\uE14D";

        public const string IconMatContacts = "\uE0BA";

        public const string IconMatContactless = "\uEA71";

        public const string IconMatContactSupport = "\uE94C";

        public const string IconMatContactPhone = "\uE0CF";

        public const string IconMatContactPage = "\uF22E";

        public const string IconMatContactMail = "\uE0D0";

        public const string IconMatConstruction = "\uEA3C";

        public const string IconMatConnectingAirports = "\uE7C9";

        public const string IconMatConnectedTv = "\uE998";

        public const string IconMatConnectWithoutContact = "\uF223";

        /// <summary>
        /// IconMatConfirmationNumber and IconMatConfirmationNum hold the same value.
        /// </summary>
        public const string IconMatConfirmationNumber = "\uE638";

        public const string IconMatConfirmationNum = "\uE638";

        public const string IconMatComputer = "\uE30A";

        public const string IconMatCompress = "\uE94D";

        public const string IconMatCompost = "\uE761";

        public const string IconMatCompassCalibration = "\uE57C";

        public const string IconMatCompareArrows = "\uE915";

        public const string IconMatCompare = "\uE3B9";

        public const string IconMatCommute = "\uE940";

        public const string IconMatCommit = "\uEAF5";

        public const string IconMatCommentsDisabled = "\uE7A2";

        public const string IconMatCommentBank = "\uEA4E";

        public const string IconMatComment = "\uE0B9";

        public const string IconMatColorize = "\uE3B8";

        public const string IconMatColorLens = "\uE3B7";

        public const string IconMatCollectionsBookmark = "\uE431";

        public const string IconMatCollections = "\uE3B6";

        public const string IconMatCoffeeMaker = "\uEFF0";

        public const string IconMatCoffee = "\uEFEF";

        public const string IconMatCodeOff = "\uE4F3";

        public const string IconMatCode = "\uE86F";

        public const string IconMatCoPresent = "\uEAF0";

        public const string IconMatCo2 = "\uE7B0";

        public const string IconMatCloudySnowing = "\uE810";

        public const string IconMatCloudUpload = "\uE2C3";

        public const string IconMatCloudSync = "\uEB5A";

        public const string IconMatCloudQueue = "\uE2C2";

        public const string IconMatCloudOff = "\uE2C1";

        public const string IconMatCloudDownload = "\uE2C0";

        public const string IconMatCloudDone = "\uE2BF";

        public const string IconMatCloudCircle = "\uE2BE";

        public const string IconMatCloud = "\uE2BD";

        public const string IconMatClosedCaptionOff = "\uE996";

        public const string IconMatClosedCaptionDisabled = "\uF1DC";

        public const string IconMatClosedCaption = "\uE01C";

        public const string IconMatCloseFullscreen = "\uF1CF";

        public const string IconMatClose = "\uE5CD";

        public const string IconMatClearAll = "\uE0B8";

        public const string IconMatClear = "\uE14C";

        public const string IconMatCleaningServices = "\uF0FF";

        public const string IconMatCleanHands = "\uF21F";

        public const string IconMatClass = "\uE86E";

        public const string IconMatCircleNotifications = "\uE994";

        public const string IconMatCircle = "\uEF4A";

        public const string IconMatChurch = "\uEAAE";

        public const string IconMatChromeReaderMode = "\uE86D";

        public const string IconMatChildFriendly = "\uEB42";

        public const string IconMatChildCare = "\uEB41";

        /// <summary>
        /// Not equal to IconFaChevronRight. IconMatChevronLeft is exactly one code point below this
        /// one.
        /// </summary>
        public const string IconMatChevronRight = "\uE5CC";

        public const string IconMatChevronLeft = "\uE5CB";

        public const string IconMatCheckroom = "\uF19E";

        public const string IconMatChecklistRtl = "\uE6B3";

        public const string IconMatChecklist = "\uE6B1";

        public const string IconMatCheckCircleOutline = "\uE92D";

        public const string IconMatCheckCircle = "\uE86C";

        public const string IconMatCheckBoxOutlineBlank = "\uE835";

        public const string IconMatCheckBox = "\uE834";

        public const string IconMatCheck = "\uE5CA";

        /// <summary>
        /// IconMatChatBubbleOutline equals IconMatMessengerOutline, and IconMatChatBubble equals
        /// IconMatMessenger. Each pair yields identical strings.
        /// </summary>
        public const string IconMatChatBubbleOutline = "\uE0CB";

        public const string IconMatChatBubble = "\uE0CA";

        public const string IconMatChat = "\uE0B7";

        public const string IconMatChargingStation = "\uF19D";

        public const string IconMatChangeHistory = "\uE86B";

        public const string IconMatChangeCircle = "\uE2E7";

        public const string IconMatChalet = "\uE585";

        public const string IconMatChairAlt = "\uEFEE";

        public const string IconMatChair = "\uEFED";

        public const string IconMatCenterFocusWeak = "\uE3B5";

        public const string IconMatCenterFocusStrong = "\uE3B4";

        public const string IconMatCellWifi = "\uE0EC";

        public const string IconMatCellTower = "\uEBBA";

        public const string IconMatCelebration = "\uEA65";

        public const string IconMatCategory = "\uE574";

        public const string IconMatCatchingPokemon = "\uE508";

        public const string IconMatCastle = "\uEAB1";

        public const string IconMatCastForEducation = "\uEFEC";

        public const string IconMatCastConnected = "\uE308";

        public const string IconMatCast = "\uE307";

        public const string IconMatCasino = "\uEB40";

        public const string IconMatCases = "\uE992";

        public const string IconMatCarpenter = "\uF1F8";

        /// <summary>
        /// IconMatCardTravel, IconMatCardMembership and IconMatCardGiftcard have the same three
        /// values as IconMatWalletTravel, IconMatWalletMembership and IconMatWalletGiftcard, pair
        /// by pair.
        /// </summary>
        public const string IconMatCardTravel = "\uE8F8";

        public const string IconMatCardMembership = "\uE8F7";

        public const string IconMatCardGiftcard = "\uE8F6";

        public const string IconMatCarRepair = "\uEA56";

        public const string IconMatCarRental = "\uEA55";

        public const string IconMatCarCrash = "\uEBF2";

        public const string IconMatCandlestickChart = "\uEAD4";

        public const string IconMatCancelScheduleSend = "\uEA39";

        public const string IconMatCancelPresentation = "\uE0E9";

        public const string IconMatCancel = "\uE5C9";

        public const string IconMatCampaign = "\uEF49";

        public const string IconMatCameraswitch = "\uEFEB";

        public const string IconMatCameraRoll = "\uE3B3";

        public const string IconMatCameraRear = "\uE3B2";

        public const string IconMatCameraOutdoor = "\uEFEA";

        public const string IconMatCameraIndoor = "\uEFE9";

        public const string IconMatCameraFront = "\uE3B1";

        /// <summary>
        /// Same code point as IconMatEnhancePhotoTranslate.
        /// </summary>
        public const string IconMatCameraEnhance = "\uE8FC";

        public const string IconMatCameraAlt = "\uE3B0";

        public const string IconMatCamera = "\uE3AF";

        public const string IconMatCallToAction = "\uE06C";

        public const string IconMatCallSplit = "\uE0B6";

        public const string IconMatCallReceived = "\uE0B5";

        public const string IconMatCallMissedOutgoing = "\uE0E4";

        public const string IconMatCallMissed = "\uE0B4";

        public const string IconMatCallMerge = "\uE0B3";

        public const string IconMatCallMade = "\uE0B2";

        public const string IconMatCallEnd = "\uE0B1";

        public const string IconMatCall = "\uE0B0";

        public const string IconMatCalendarViewWeek = "\uEFE8";

        public const string IconMatCalendarViewMonth = "\uEFE7";

        public const string IconMatCalendarViewDay = "\uE936";

        public const string IconMatCalendarToday = "\uE935";

        public const string IconMatCalendarMonth = "\uEBCC";

        public const string IconMatCalculate = "\uEA5F";

        public const string IconMatCake = "\uE7E9";

        public const string IconMatCached = "\uE86A";

        public const string IconMatCable = "\uEFE6";

        public const string IconMatCabin = "\uE589";

        /// <summary>
        /// Opens the D group of the Mat block.
        /// </summary>
        public const string IconMatDynamicForm = "\uF1BF";

        public const string IconMatDynamicFeed = "\uEA14";

        public const string IconMatDvr = "\uE1B2";

        public const string IconMatDuo = "\uE9A5";

        public const string IconMatDryCleaning = "\uEA58";

        public const string IconMatDry = "\uF1B3";

        public const string IconMatDriveFolderUpload = "\uE9A3";

        public const string IconMatDriveFileRenameOutline = "\uE9A2";

        public const string IconMatDriveFileMoveRtl = "\uE76D";

        public const string IconMatDriveFileMoveOutline = "\uE9A1";

        public const string IconMatDriveFileMove = "\uE675";

        /// <summary>
        /// Equal to IconSStep.
        /// </summary>
        public const string IconMatDriveEta = "\uE613";

        public const string IconMatDraw = "\uE746";

        public const string IconMatDragIndicator = "\uE945";

        public const string IconMatDragHandle = "\uE25D";

        public const string IconMatDrafts = "\uE151";

        public const string IconMatDownloading = "\uF001";

        public const string IconMatDownloadForOffline = "\uF000";

        public const string IconMatDownloadDone = "\uF091";

        /// <summary>
        /// Shares its value with IconFaSignIn.
        /// </summary>
        public const string IconMatDownload = "\uF090";

        public const string IconMatDownhillSkiing = "\uE509";

        public const string IconMatDoubleArrow = "\uEA50";

        public const string IconMatDoorbell = "\uEFFF";

        public const string IconMatDoorSliding = "\uEFFE";

        public const string IconMatDoorFront = "\uEFFD";

        public const string IconMatDoorBack = "\uEFFC";

        public const string IconMatDonutSmall = "\uE918";

        public const string IconMatDonutLarge = "\uE917";

        public const string IconMatDoneOutline = "\uE92F";

        public const string IconMatDoneAll = "\uE877";

        public const string IconMatDone = "\uE876";

        public const string IconMatDomainVerification = "\uEF4C";

        public const string IconMatDomainDisabled = "\uE0EF";

        public const string IconMatDomainAdd = "\uEB62";

        public const string IconMatDomain = "\uE7EE";

        public const string IconMatDocumentScanner = "\uE5FA";

        public const string IconMatDock = "\uE30E";

        public const string IconMatDoNotTouch = "\uF1B0";

        public const string IconMatDoNotStep = "\uF19F";

        public const string IconMatDoNotDisturbOnTotalSilence = "\uEFFB";

        public const string IconMatDoNotDisturbOn = "\uE644";

        public const string IconMatDoNotDisturbOff = "\uE643";

        /// <summary>
        /// Together with IconMatDndForwardslash, this name shares its value with IconSGauge.
        /// IconMatDoNotDisturb, one line below, equals IconSStopwatch3.
        /// </summary>
        public const string IconMatDoNotDisturbAlt = "\uE611";

        public const string IconMatDoNotDisturb = "\uE612";

        public const string IconMatDoDisturbOn = "\uF08F";

        public const string IconMatDoDisturbOff = "\uF08E";

        public const string IconMatDoDisturbAlt = "\uF08D";

        public const string IconMatDoDisturb = "\uF08C";

        public const string IconMatDns = "\uE875";

        public const string IconMatDndForwardslash = "\uE611";

        public const string IconMatDisplaySettings = "\uEB97";

        public const string IconMatDiscount = "\uEBC9";

        public const string IconMatDiscord = "\uEA6C";

        /// <summary>
        /// Same code point as IconSStoppwatch2.
        /// </summary>
        public const string IconMatDiscFull = "\uE610";

        public const string IconMatDisabledVisible = "\uE76E";

        public const string IconMatDisabledByDefault = "\uF230";

        public const string IconMatDirtyLens = "\uEF4B";

        public const string IconMatDirectionsWalk = "\uE536";

        public const string IconMatDirectionsTransitFilled = "\uEFFA";

        public const string IconMatDirectionsTransit = "\uE535";

        /// <summary>
        /// IconMatDirectionsTrain and IconMatDirectionsRailway are the same string. The filled
        /// variants, however, carry different values.
        /// </summary>
        public const string IconMatDirectionsTrain = "\uE534";

        public const string IconMatDirectionsSubwayFilled = "\uEFF9";

        public const string IconMatDirectionsSubway = "\uE533";

        public const string IconMatDirectionsRun = "\uE566";

        public const string IconMatDirectionsRailwayFilled = "\uEFF8";

        public const string IconMatDirectionsRailway = "\uE534";

        public const string IconMatDirectionsOff = "\uF10F";

        /// <summary>
        /// IconMatDirectionsFerry and IconMatDirectionsBoat hold one value.
        /// IconMatDirectionsBoatFilled has its own.
        /// </summary>
        public const string IconMatDirectionsFerry = "\uE532";

        public const string IconMatDirectionsCarFilled = "\uEFF7";

        public const string IconMatDirectionsCar = "\uE531";

        public const string IconMatDirectionsBusFilled = "\uEFF6";

        public const string IconMatDirectionsBus = "\uE530";

        public const string IconMatDirectionsBoatFilled = "\uEFF5";

        public const string IconMatDirectionsBoat = "\uE532";

        public const string IconMatDirectionsBike = "\uE52F";

        public const string IconMatDirections = "\uE52E";

        public const string IconMatDinnerDining = "\uEA57";

        public const string IconMatDining = "\uEFF4";

        public const string IconMatDifference = "\uEB7D";

        public const string IconMatDiamond = "\uEAD5";

        public const string IconMatDialpad = "\uE0BC";

        public const string IconMatDialerSip = "\uE0BB";

        public const string IconMatDevicesOther = "\uE337";

        public const string IconMatDevicesFold = "\uEBDE";

        public const string IconMatDevices = "\uE1B1";

        public const string IconMatDeviceUnknown = "\uE339";

        public const string IconMatDeviceThermostat = "\uE1FF";

        public const string IconMatDeviceHub = "\uE335";

        public const string IconMatDeveloperMode = "\uE1B0";

        public const string IconMatDeveloperBoardOff = "\uE4FF";

        public const string IconMatDeveloperBoard = "\uE30D";

        public const string IconMatDetails = "\uE3C8";

        public const string IconMatDesktopWindows = "\uE30C";

        public const string IconMatDesktopMac = "\uE30B";

        public const string IconMatDesktopAccessDisabled = "\uE99D";

        public const string IconMatDesignServices = "\uF10A";

        public const string IconMatDeselect = "\uEBB6";

        public const string IconMatDescription = "\uE873";

        public const string IconMatDepartureBoard = "\uE576";

        public const string IconMatDensitySmall = "\uEBA8";

        public const string IconMatDensityMedium = "\uEB9E";

        public const string IconMatDensityLarge = "\uEBA9";

        public const string IconMatDeliveryDining = "\uEA72";

        public const string IconMatDeleteSweep = "\uE16C";

        public const string IconMatDeleteOutline = "\uE92E";

        public const string IconMatDeleteForever = "\uE92B";

        public const string IconMatDelete = "\uE872";

        public const string IconMatDehaze = "\uE3C7";

        public const string IconMatDeck = "\uEA42";

        public const string IconMatDeblur = "\uEB77";

        public const string IconMatDateRange = "\uE916";

        public const string IconMatDataUsage = "\uE1AF";

        public const string IconMatDataThresholding = "\uEB9F";

        public const string IconMatDataSaverOn = "\uEFF3";

        public const string IconMatDataSaverOff = "\uEFF2";

        public const string IconMatDataObject = "\uEAD3";

        public const string IconMatDataExploration = "\uE76F";

        public const string IconMatDataArray = "\uEAD1";

        public const string IconMatDashboardCustomize = "\uE99B";

        public const string IconMatDashboard = "\uE871";

        public const string IconMatDarkMode = "\uE51C";

        public const string IconMatDangerous = "\uE99A";

        /// <summary>
        /// Opens the E group of the Mat block.
        /// </summary>
        public const string IconMatExtensionOff = "\uE4F5";

        public const string IconMatExtension = "\uE87B";

        public const string IconMatExposureZero = "\uE3CF";

        public const string IconMatExposurePlus2 = "\uE3CE";

        public const string IconMatExposurePlus1 = "\uE3CD";

        /// <summary>
        /// IconMatExposureNeg2 equals IconMatExposureMinus2, and IconMatExposureNeg1 equals
        /// IconMatExposureMinus1. The plus values and the Zero value are each distinct.
        /// </summary>
        public const string IconMatExposureNeg2 = "\uE3CC";

        public const string IconMatExposureNeg1 = "\uE3CB";

        public const string IconMatExposureMinus2 = "\uE3CC";

        public const string IconMatExposureMinus1 = "\uE3CB";

        public const string IconMatExposure = "\uE3CA";

        public const string IconMatExploreOff = "\uE9A8";

        public const string IconMatExplore = "\uE87A";

        public const string IconMatExplicit = "\uE01E";

        public const string IconMatExpandMore = "\uE5CF";

        public const string IconMatExpandLess = "\uE5CE";

        public const string IconMatExpandCircleDown = "\uE7CD";

        public const string IconMatExpand = "\uE94F";

        public const string IconMatExitToApp = "\uE879";

        /// <summary>
        /// Equal to IconSHorseriding.
        /// </summary>
        public const string IconMatEventSeat = "\uE903";

        public const string IconMatEventRepeat = "\uEB7B";

        public const string IconMatEventNote = "\uE616";

        public const string IconMatEventBusy = "\uE615";

        public const string IconMatEventAvailable = "\uE614";

        public const string IconMatEvent = "\uE878";

        public const string IconMatEvStation = "\uE56D";

        public const string IconMatEuroSymbol = "\uE926";

        public const string IconMatEuro = "\uEA15";

        public const string IconMatEscalatorWarning = "\uF1AC";

        public const string IconMatEscalator = "\uF1A1";

        public const string IconMatErrorOutline = "\uE001";

        public const string IconMatError = "\uE000";

        public const string IconMatEqualizer = "\uE01D";

        public const string IconMatEnhancedEncryption = "\uE63F";

        public const string IconMatEnhancePhotoTranslate = "\uE8FC";

        public const string IconMatEngineering = "\uEA3D";

        public const string IconMatEnergySavingsLeaf = "\uEC1A";

        public const string IconMatEmojiTransportation = "\uEA1F";

        public const string IconMatEmojiSymbols = "\uEA1E";

        public const string IconMatEmojiPeople = "\uEA1D";

        public const string IconMatEmojiObjects = "\uEA24";

        public const string IconMatEmojiNature = "\uEA1C";

        public const string IconMatEmojiFoodBeverage = "\uEA1B";

        public const string IconMatEmojiFlags = "\uEA1A";

        public const string IconMatEmojiEvents = "\uEA23";

        public const string IconMatEmojiEmotions = "\uEA22";

        public const string IconMatEmergencyShare = "\uEBF6";

        public const string IconMatEmergencyRecording = "\uEBF4";

        public const string IconMatEmergency = "\uE1EB";

        public const string IconMatEmail = "\uE0BE";

        public const string IconMatElevator = "\uF1A0";

        public const string IconMatElectricalServices = "\uF102";

        public const string IconMatElectricScooter = "\uEB1F";

        public const string IconMatElectricRickshaw = "\uEB1E";

        public const string IconMatElectricMoped = "\uEB1D";

        public const string IconMatElectricMeter = "\uEC1B";

        public const string IconMatElectricCar = "\uEB1C";

        public const string IconMatElectricBolt = "\uEC1C";

        public const string IconMatElectricBike = "\uEB1B";

        public const string IconMatElderlyWoman = "\uEB69";

        public const string IconMatElderly = "\uF21A";

        public const string IconMatEject = "\uE8FB";

        public const string IconMatEggAlt = "\uEAC8";

        public const string IconMatEgg = "\uEACC";

        public const string IconMatEditRoad = "\uEF4D";

        public const string IconMatEditOff = "\uE950";

        public const string IconMatEditNotifications = "\uE525";

        public const string IconMatEditNote = "\uE745";

        public const string IconMatEditLocationAlt = "\uE1C5";

        public const string IconMatEditLocation = "\uE568";

        public const string IconMatEditCalendar = "\uE742";

        public const string IconMatEditAttributes = "\uE578";

        public const string IconMatEdit = "\uE3C9";

        /// <summary>
        /// IconMatEdgesensorLow equals IconFaStarO, and IconMatEdgesensorHigh equals IconFaStar.
        /// </summary>
        public const string IconMatEdgesensorLow = "\uF006";

        public const string IconMatEdgesensorHigh = "\uF005";

        public const string IconMatEco = "\uEA35";

        public const string IconMatEast = "\uF1DF";

        public const string IconMatEarbudsBattery = "\uF004";

        /// <summary>
        /// Same code point as IconFaEnvelopeO.
        /// </summary>
        public const string IconMatEarbuds = "\uF003";

        public const string IconMatEMobiledata = "\uF002";

        /// <summary>
        /// Opens the F group of the Mat block.
        /// </summary>
        public const string IconMatFunctions = "\uE24A";

        public const string IconMatFullscreenExit = "\uE5D1";

        public const string IconMatFullscreen = "\uE5D0";

        public const string IconMatFrontHand = "\uE769";

        public const string IconMatFreeCancellation = "\uE748";

        public const string IconMatFreeBreakfast = "\uEB44";

        public const string IconMatFoundation = "\uF200";

        public const string IconMatForwardToInbox = "\uF187";

        public const string IconMatForward5 = "\uE058";

        public const string IconMatForward30 = "\uE057";

        public const string IconMatForward10 = "\uE056";

        public const string IconMatForward = "\uE154";

        public const string IconMatForum = "\uE0BF";

        public const string IconMatFort = "\uEAAD";

        /// <summary>
        /// IconMatFormatUnderlined and IconMatFormatUnderline are the same string.
        /// </summary>
        public const string IconMatFormatUnderlined = "\uE249";

        public const string IconMatFormatUnderline = "\uE249";

        public const string IconMatFormatTextdirectionRToL = "\uE248";

        public const string IconMatFormatTextdirectionLToR = "\uE247";

        public const string IconMatFormatStrikethrough = "\uE246";

        public const string IconMatFormatSize = "\uE245";

        public const string IconMatFormatShapes = "\uE25E";

        public const string IconMatFormatQuote = "\uE244";

        public const string IconMatFormatPaint = "\uE243";

        public const string IconMatFormatOverline = "\uEB65";

        public const string IconMatFormatListNumberedRtl = "\uE267";

        public const string IconMatFormatListNumbered = "\uE242";

        public const string IconMatFormatListBulleted = "\uE241";

        public const string IconMatFormatLineSpacing = "\uE240";

        public const string IconMatFormatItalic = "\uE23F";

        public const string IconMatFormatIndentIncrease = "\uE23E";

        public const string IconMatFormatIndentDecrease = "\uE23D";

        public const string IconMatFormatColorText = "\uE23C";

        public const string IconMatFormatColorReset = "\uE23B";

        public const string IconMatFormatColorFill = "\uE23A";

        public const string IconMatFormatClear = "\uE239";

        public const string IconMatFormatBold = "\uE238";

        public const string IconMatFormatAlignRight = "\uE237";

        public const string IconMatFormatAlignLeft = "\uE236";

        /// <summary>
        /// Equal to IconGOptionVertical.
        /// </summary>
        public const string IconMatFormatAlignJustify = "\uE235";

        public const string IconMatFormatAlignCenter = "\uE234";

        public const string IconMatForkRight = "\uEBAC";

        public const string IconMatForkLeft = "\uEBA0";

        public const string IconMatForest = "\uEA99";

        public const string IconMatFoodBank = "\uF1F2";

        public const string IconMatFontDownloadOff = "\uE4F9";

        public const string IconMatFontDownload = "\uE167";

        public const string IconMatFollowTheSigns = "\uF222";

        public const string IconMatFolderZip = "\uEB2C";

        public const string IconMatFolderSpecial = "\uE617";

        public const string IconMatFolderShared = "\uE2C9";

        public const string IconMatFolderOpen = "\uE2C8";

        public const string IconMatFolderOff = "\uEB83";

        public const string IconMatFolderDelete = "\uEB34";

        public const string IconMatFolderCopy = "\uEBBD";

        public const string IconMatFolder = "\uE2C7";

        public const string IconMatFoggy = "\uE818";

        public const string IconMatFmdGood = "\uF00F";

        public const string IconMatFmdBad = "\uF00E";

        public const string IconMatFlutterDash = "\uE00B";

        public const string IconMatFlourescent = "\uF00D";

        public const string IconMatFlood = "\uEBE6";

        public const string IconMatFlipToFront = "\uE883";

        public const string IconMatFlipToBack = "\uE882";

        public const string IconMatFlipCameraIos = "\uEA38";

        public const string IconMatFlipCameraAndroid = "\uEA37";

        public const string IconMatFlip = "\uE3E8";

        /// <summary>
        /// IconMatFlightTakeoff equals IconSSnowboard, and IconMatFlightLand equals
        /// IconSInlineskating.
        /// </summary>
        public const string IconMatFlightTakeoff = "\uE905";

        public const string IconMatFlightLand = "\uE904";

        public const string IconMatFlightClass = "\uE7CB";

        public const string IconMatFlight = "\uE539";

        public const string IconMatFlatware = "\uF00C";

        public const string IconMatFlashlightOn = "\uF00B";

        public const string IconMatFlashlightOff = "\uF00A";

        public const string IconMatFlashOn = "\uE3E7";

        public const string IconMatFlashOff = "\uE3E6";

        public const string IconMatFlashAuto = "\uE3E5";

        public const string IconMatFlare = "\uE3E4";

        public const string IconMatFlaky = "\uEF50";

        public const string IconMatFlagCircle = "\uEAF8";

        public const string IconMatFlag = "\uE153";

        public const string IconMatFitnessCenter = "\uEB43";

        public const string IconMatFitbit = "\uE82B";

        public const string IconMatFitScreen = "\uEA10";

        public const string IconMatFirstPage = "\uE5DC";

        public const string IconMatFireplace = "\uEA43";

        public const string IconMatFireHydrant = "\uF1A3";

        public const string IconMatFireExtinguisher = "\uF1D8";

        public const string IconMatFingerprint = "\uE90D";

        public const string IconMatFindReplace = "\uE881";

        public const string IconMatFindInPage = "\uE880";

        public const string IconMatFilterVintage = "\uE3E3";

        public const string IconMatFilterTiltShift = "\uE3E2";

        public const string IconMatFilterNone = "\uE3E0";

        public const string IconMatFilterListOff = "\uEB57";

        public const string IconMatFilterListAlt = "\uE94E";

        public const string IconMatFilterList = "\uE152";

        public const string IconMatFilterHdr = "\uE3DF";

        public const string IconMatFilterFrames = "\uE3DE";

        public const string IconMatFilterDrama = "\uE3DD";

        public const string IconMatFilterCenterFocus = "\uE3DC";

        public const string IconMatFilterBAndW = "\uE3DB";

        public const string IconMatFilterAltOff = "\uEB32";

        public const string IconMatFilterAlt = "\uEF4F";

        /// <summary>
        /// The numbered filters are not a plain sequence. Filter1 to Filter3 are U+E3D0 to U+E3D2.
        /// Plain IconMatFilter takes U+E3D3. Filter4 resumes at U+E3D4, up to Filter9Plus at
        /// U+E3DA. Worked example: adding 3 to Filter1's code point yields IconMatFilter, not
        /// Filter4.
        /// </summary>
        public const string IconMatFilter9Plus = "\uE3DA";

        public const string IconMatFilter9 = "\uE3D9";

        public const string IconMatFilter8 = "\uE3D8";

        public const string IconMatFilter7 = "\uE3D7";

        public const string IconMatFilter6 = "\uE3D6";

        public const string IconMatFilter5 = "\uE3D5";

        public const string IconMatFilter4 = "\uE3D4";

        public const string IconMatFilter3 = "\uE3D2";

        public const string IconMatFilter2 = "\uE3D1";

        public const string IconMatFilter1 = "\uE3D0";

        public const string IconMatFilter = "\uE3D3";

        public const string IconMatFileUpload = "\uE2C6";

        public const string IconMatFilePresent = "\uEA0E";

        public const string IconMatFileOpen = "\uEAF3";

        public const string IconMatFileDownloadOff = "\uE4FE";

        public const string IconMatFileDownloadDone = "\uE9AA";

        public const string IconMatFileDownload = "\uE2C4";

        public const string IconMatFileCopy = "\uE173";

        /// <summary>
        /// Same code point as IconGMarker.
        /// </summary>
        public const string IconMatFiberSmartRecord = "\uE062";

        public const string IconMatFiberPin = "\uE06A";

        public const string IconMatFiberNew = "\uE05E";

        public const string IconMatFiberManualRecord = "\uE061";

        public const string IconMatFiberDvr = "\uE05D";

        public const string IconMatFestival = "\uEA68";

        public const string IconMatFence = "\uF1F6";

        public const string IconMatFemale = "\uE590";

        public const string IconMatFeedback = "\uE87F";

        public const string IconMatFeed = "\uF009";

        public const string IconMatFeaturedVideo = "\uE06E";

        public const string IconMatFeaturedPlayList = "\uE06D";

        public const string IconMatFax = "\uEAD8";

        /// <summary>
        /// IconMatFavoriteOutline and IconMatFavoriteBorder hold the same value.
        /// </summary>
        public const string IconMatFavoriteOutline = "\uE87E";

        public const string IconMatFavoriteBorder = "\uE87E";

        public const string IconMatFavorite = "\uE87D";

        public const string IconMatFastfood = "\uE57A";

        public const string IconMatFastRewind = "\uE020";

        public const string IconMatFastForward = "\uE01F";

        public const string IconMatFamilyRestroom = "\uF1A2";

        public const string IconMatFactory = "\uEBBC";

        public const string IconMatFactCheck = "\uF0C5";

        /// <summary>
        /// Equal to IconFaUserPlus.
        /// </summary>
        public const string IconMatFacebook = "\uF234";

        public const string IconMatFaceRetouchingOff = "\uF007";

        public const string IconMatFaceRetouchingNatural = "\uEF4E";

        public const string IconMatFace = "\uE87C";

        /// <summary>
        /// Opens the G group of the Mat block.
        /// </summary>
        public const string IconMatGroups = "\uF233";

        public const string IconMatGroupWork = "\uE886";

        public const string IconMatGroupRemove = "\uE7AD";

        public const string IconMatGroupOff = "\uE747";

        public const string IconMatGroupAdd = "\uE7F0";

        public const string IconMatGroup = "\uE7EF";

        public const string IconMatGridView = "\uE9B0";

        public const string IconMatGridOn = "\uE3EC";

        public const string IconMatGridOff = "\uE3EB";

        public const string IconMatGridGoldenratio = "\uF017";

        public const string IconMatGrid4X4 = "\uF016";

        public const string IconMatGrid3X3 = "\uF015";

        public const string IconMatGrass = "\uF205";

        /// <summary>
        /// Same code point as IconMatMultitrackAudio.
        /// </summary>
        public const string IconMatGraphicEq = "\uE1B8";

        public const string IconMatGrain = "\uE3EA";

        public const string IconMatGrading = "\uEA4F";

        public const string IconMatGradient = "\uE3E9";

        public const string IconMatGrade = "\uE885";

        public const string IconMatGpsOff = "\uE1B5";

        public const string IconMatGpsNotFixed = "\uE1B4";

        public const string IconMatGpsFixed = "\uE1B3";

        public const string IconMatGppMaybe = "\uF014";

        public const string IconMatGppGood = "\uF013";

        /// <summary>
        /// Equal to IconFaSignal.
        /// </summary>
        public const string IconMatGppBad = "\uF012";

        public const string IconMatGolfCourse = "\uEB45";

        public const string IconMatGoat = "\uEBFF";

        public const string IconMatGite = "\uE58B";

        public const string IconMatGirl = "\uEB68";

        public const string IconMatGifBox = "\uE7A3";

        public const string IconMatGif = "\uE908";

        public const string IconMatGetApp = "\uE884";

        public const string IconMatGesture = "\uE155";

        public const string IconMatGeneratingTokens = "\uE749";

        public const string IconMatGavel = "\uE90E";

        public const string IconMatGasMeter = "\uEC19";

        public const string IconMatGarage = "\uF011";

        public const string IconMatGames = "\uE021";

        public const string IconMatGamepad = "\uE30F";

        public const string IconMatGTranslate = "\uE927";

        public const string IconMatGMobiledata = "\uF010";

        /// <summary>
        /// Opens the H group of the Mat block.
        /// </summary>
        public const string IconMatHvac = "\uF10E";

        public const string IconMatHub = "\uE9F4";

        public const string IconMatHttps = "\uE88D";

        /// <summary>
        /// Shares its value with IconSIceskating.
        /// </summary>
        public const string IconMatHttp = "\uE902";

        public const string IconMatHtml = "\uEB7E";

        public const string IconMatHowToVote = "\uE175";

        public const string IconMatHowToReg = "\uE174";

        public const string IconMatHouseboat = "\uE584";

        public const string IconMatHouseSiding = "\uF202";

        public const string IconMatHouse = "\uEA44";

        public const string IconMatHourglassTop = "\uEA5B";

        public const string IconMatHourglassFull = "\uE88C";

        public const string IconMatHourglassEmpty = "\uE88B";

        public const string IconMatHourglassDisabled = "\uEF53";

        public const string IconMatHourglassBottom = "\uEA5C";

        public const string IconMatHotelClass = "\uE743";

        public const string IconMatHotel = "\uE53A";

        public const string IconMatHotTub = "\uEB46";

        public const string IconMatHorizontalSplit = "\uE947";

        public const string IconMatHorizontalRule = "\uF108";

        public const string IconMatHorizontalDistribute = "\uE014";

        public const string IconMatHomeWork = "\uEA09";

        public const string IconMatHomeRepairService = "\uF100";

        public const string IconMatHomeMini = "\uF025";

        public const string IconMatHomeMax = "\uF024";

        public const string IconMatHomeFilled = "\uE9B2";

        public const string IconMatHome = "\uE88A";

        public const string IconMatHolidayVillage = "\uE58A";

        public const string IconMatHlsOff = "\uEB8C";

        public const string IconMatHls = "\uEB8A";

        public const string IconMatHive = "\uEAA6";

        public const string IconMatHistoryToggleOff = "\uF17D";

        public const string IconMatHistoryEdu = "\uEA3E";

        public const string IconMatHistory = "\uE889";

        public const string IconMatHiking = "\uE50A";

        /// <summary>
        /// IconMatHighlightRemove and IconMatHighlightOff are the same string.
        /// </summary>
        public const string IconMatHighlightRemove = "\uE888";

        public const string IconMatHighlightOff = "\uE888";

        public const string IconMatHighlightAlt = "\uEF52";

        public const string IconMatHighlight = "\uE25F";

        /// <summary>
        /// Equal to IconGStreet.
        /// </summary>
        public const string IconMatHighQuality = "\uE024";

        public const string IconMatHideSource = "\uF023";

        public const string IconMatHideImage = "\uF022";

        public const string IconMatHexagon = "\uEB39";

        public const string IconMatHevc = "\uF021";

        public const string IconMatHelpOutline = "\uE8FD";

        public const string IconMatHelpCenter = "\uF1C0";

        public const string IconMatHelp = "\uE887";

        public const string IconMatHeight = "\uEA16";

        public const string IconMatHeatPump = "\uEC18";

        public const string IconMatHeartBroken = "\uEAC2";

        public const string IconMatHearingDisabled = "\uF104";

        /// <summary>
        /// Same code point as IconGTime.
        /// </summary>
        public const string IconMatHearing = "\uE023";

        public const string IconMatHealthAndSafety = "\uE1D5";

        public const string IconMatHealing = "\uE3F3";

        public const string IconMatHeadsetOff = "\uE33A";

        public const string IconMatHeadsetMic = "\uE311";

        public const string IconMatHeadset = "\uE310";

        public const string IconMatHeadphonesBattery = "\uF020";

        public const string IconMatHeadphones = "\uF01F";

        public const string IconMatHdrWeak = "\uE3F2";

        public const string IconMatHdrStrong = "\uE3F1";

        public const string IconMatHdrPlus = "\uF01E";

        public const string IconMatHdrOnSelect = "\uF01D";

        public const string IconMatHdrOn = "\uE3EE";

        public const string IconMatHdrOffSelect = "\uF01C";

        public const string IconMatHdrOff = "\uE3ED";

        public const string IconMatHdrEnhancedSelect = "\uEF51";

        public const string IconMatHdrAutoSelect = "\uF01B";

        public const string IconMatHdrAuto = "\uF01A";

        public const string IconMatHd = "\uE052";

        public const string IconMatHardware = "\uEA59";

        public const string IconMatHandyman = "\uF10B";

        public const string IconMatHandshake = "\uEBCB";

        public const string IconMatHail = "\uE9B1";

        public const string IconMatHPlusMobiledata = "\uF019";

        public const string IconMatHMobiledata = "\uF018";

        public const string IconMatIso = "\uE3F6";

        public const string IconMatIron = "\uE583";

        public const string IconMatIosShare = "\uE6B8";

        /// <summary>
        /// IconMatInvertColorsOn and IconMatInvertColors hold one value. IconMatInvertColorsOff has
        /// a different one.
        /// </summary>
        public const string IconMatInvertColorsOn = "\uE891";

        public const string IconMatInvertColorsOff = "\uE0C4";

        public const string IconMatInvertColors = "\uE891";

        public const string IconMatInventory2 = "\uE1A1";

        public const string IconMatInventory = "\uE179";

        public const string IconMatInterpreterMode = "\uE83B";

        public const string IconMatInterests = "\uE7C8";

        public const string IconMatIntegrationInstructions = "\uEF54";

        public const string IconMatInstallMobile = "\uEB72";

        public const string IconMatInstallDesktop = "\uEB71";

        public const string IconMatInsights = "\uF092";

        public const string IconMatInsertPhoto = "\uE251";

        public const string IconMatInsertPageBreak = "\uEACA";

        public const string IconMatInsertLink = "\uE250";

        public const string IconMatInsertInvitation = "\uE24F";

        public const string IconMatInsertEmoticon = "\uE24E";

        public const string IconMatInsertDriveFile = "\uE24D";

        public const string IconMatInsertComment = "\uE24C";

        public const string IconMatInsertChartOutlined = "\uE26A";

        public const string IconMatInsertChart = "\uE24B";

        public const string IconMatInput = "\uE890";

        public const string IconMatInfoOutline = "\uE88F";

        public const string IconMatInfo = "\uE88E";

        public const string IconMatIndeterminateCheckBox = "\uE909";

        public const string IconMatIncompleteCircle = "\uE79B";

        public const string IconMatInbox = "\uE156";

        public const string IconMatImportantDevices = "\uE912";

        public const string IconMatImportExport = "\uE0C3";

        public const string IconMatImportContacts = "\uE0E0";

        public const string IconMatImagesearchRoller = "\uE9B4";

        public const string IconMatImageSearch = "\uE43F";

        public const string IconMatImageNotSupported = "\uF116";

        public const string IconMatImageAspectRatio = "\uE3F5";

        public const string IconMatImage = "\uE3F4";

        public const string IconMatIcecream = "\uEA69";

        public const string IconMatIceSkating = "\uE50B";

        /// <summary>
        /// Opens the J group. The K group follows directly after IconMatJavascript.
        /// </summary>
        public const string IconMatJoinRight = "\uEAEA";

        public const string IconMatJoinLeft = "\uEAF2";

        public const string IconMatJoinInner = "\uEAF4";

        public const string IconMatJoinFull = "\uEAEB";

        public const string IconMatJavascript = "\uEB7C";

        public const string IconMatKitesurfing = "\uE50D";

        public const string IconMatKitchen = "\uEB47";

        public const string IconMatKingBed = "\uEA45";

        public const string IconMatKeyboardVoice = "\uE31D";

        public const string IconMatKeyboardTab = "\uE31C";

        public const string IconMatKeyboardReturn = "\uE31B";

        public const string IconMatKeyboardOptionKey = "\uEAE8";

        public const string IconMatKeyboardOption = "\uEADF";

        public const string IconMatKeyboardHide = "\uE31A";

        public const string IconMatKeyboardDoubleArrowUp = "\uEACF";

        public const string IconMatKeyboardDoubleArrowRight = "\uEAC9";

        public const string IconMatKeyboardDoubleArrowLeft = "\uEAC3";

        public const string IconMatKeyboardDoubleArrowDown = "\uEAD0";

        public const string IconMatKeyboardControlKey = "\uEAE6";

        /// <summary>
        /// Equal to IconMatMoreHoriz.
        /// </summary>
        public const string IconMatKeyboardControl = "\uE5D3";

        public const string IconMatKeyboardCommandKey = "\uEAE7";

        public const string IconMatKeyboardCommand = "\uEAE0";

        public const string IconMatKeyboardCapslock = "\uE318";

        public const string IconMatKeyboardBackspace = "\uE317";

        public const string IconMatKeyboardArrowUp = "\uE316";

        public const string IconMatKeyboardArrowRight = "\uE315";

        public const string IconMatKeyboardArrowLeft = "\uE314";

        public const string IconMatKeyboardArrowDown = "\uE313";

        public const string IconMatKeyboardAlt = "\uF028";

        public const string IconMatKeyboard = "\uE312";

        public const string IconMatKeyOff = "\uEB84";

        public const string IconMatKey = "\uE73C";

        public const string IconMatKebabDining = "\uE842";

        public const string IconMatKayaking = "\uE50C";

        /// <summary>
        /// Opens the L group of the Mat block.
        /// </summary>
        public const string IconMatLyrics = "\uEC0B";

        public const string IconMatLunchDining = "\uEA61";

        public const string IconMatLuggage = "\uF235";

        /// <summary>
        /// Shares its value with IconFaBook.
        /// </summary>
        public const string IconMatLtePlusMobiledata = "\uF02D";

        public const string IconMatLteMobiledata = "\uF02C";

        public const string IconMatLoyalty = "\uE89A";

        public const string IconMatLowPriority = "\uE16D";

        public const string IconMatLoupe = "\uE402";

        public const string IconMatLoop = "\uE028";

        /// <summary>
        /// As with the filters, the plain name sits inside the numbered run. LooksOne and LooksTwo
        /// are U+E400 and U+E401. Looks3 is U+E3FB, plain Looks is U+E3FC, and Looks4 to Looks6
        /// follow at U+E3FD to U+E3FF.
        /// </summary>
        public const string IconMatLooksTwo = "\uE401";

        public const string IconMatLooksOne = "\uE400";

        public const string IconMatLooks6 = "\uE3FF";

        public const string IconMatLooks5 = "\uE3FE";

        public const string IconMatLooks4 = "\uE3FD";

        public const string IconMatLooks3 = "\uE3FB";

        public const string IconMatLooks = "\uE3FC";

        public const string IconMatLogout = "\uE9BA";

        public const string IconMatLogoDev = "\uEAD6";

        public const string IconMatLogin = "\uEA77";

        public const string IconMatLockReset = "\uEADE";

        public const string IconMatLockOutline = "\uE899";

        public const string IconMatLockOpen = "\uE898";

        public const string IconMatLockClock = "\uEF57";

        public const string IconMatLock = "\uE897";

        public const string IconMatLocationSearching = "\uE1B7";

        public const string IconMatLocationPin = "\uF1DB";

        public const string IconMatLocationOn = "\uE0C8";

        public const string IconMatLocationOff = "\uE0C7";

        /// <summary>
        /// Same code point as IconMatPersonPin.
        /// </summary>
        public const string IconMatLocationHistory = "\uE55A";

        public const string IconMatLocationDisabled = "\uE1B6";

        public const string IconMatLocationCity = "\uE7F1";

        public const string IconMatLocalTaxi = "\uE559";

        public const string IconMatLocalShipping = "\uE558";

        public const string IconMatLocalSee = "\uE557";

        /// <summary>
        /// Equal to IconMatLocalDining.
        /// </summary>
        public const string IconMatLocalRestaurant = "\uE556";

        /// <summary>
        /// IconMatLocalPrintshop and IconMatLocalPrintShop differ only in letter case and hold the
        /// same value.
        /// </summary>
        public const string IconMatLocalPrintshop = "\uE555";

        public const string IconMatLocalPrintShop = "\uE555";

        public const string IconMatLocalPostOffice = "\uE554";

        public const string IconMatLocalPolice = "\uEF56";

        public const string IconMatLocalPlay = "\uE553";

        public const string IconMatLocalPizza = "\uE552";

        public const string IconMatLocalPhone = "\uE551";

        public const string IconMatLocalPharmacy = "\uE550";

        public const string IconMatLocalParking = "\uE54F";

        public const string IconMatLocalOffer = "\uE54E";

        public const string IconMatLocalMovies = "\uE54D";

        public const string IconMatLocalMall = "\uE54C";

        public const string IconMatLocalLibrary = "\uE54B";

        public const string IconMatLocalLaundryService = "\uE54A";

        public const string IconMatLocalHotel = "\uE549";

        public const string IconMatLocalHospital = "\uE548";

        public const string IconMatLocalGroceryStore = "\uE547";

        public const string IconMatLocalGasStation = "\uE546";

        public const string IconMatLocalFlorist = "\uE545";

        public const string IconMatLocalFireDepartment = "\uEF55";

        public const string IconMatLocalDrink = "\uE544";

        public const string IconMatLocalDining = "\uE556";

        public const string IconMatLocalConvenienceStore = "\uE543";

        public const string IconMatLocalCarWash = "\uE542";

        public const string IconMatLocalCafe = "\uE541";

        public const string IconMatLocalBar = "\uE540";

        /// <summary>
        /// Same code point as IconMatLocalActivity.
        /// </summary>
        public const string IconMatLocalAttraction = "\uE53F";

        public const string IconMatLocalAtm = "\uE53E";

        public const string IconMatLocalAirport = "\uE53D";

        public const string IconMatLocalActivity = "\uE53F";

        public const string IconMatLiving = "\uF02B";

        public const string IconMatLiveTv = "\uE639";

        public const string IconMatLiveHelp = "\uE0C6";

        public const string IconMatListAlt = "\uE0EE";

        public const string IconMatList = "\uE896";

        public const string IconMatLiquor = "\uEA60";

        public const string IconMatLinkedCamera = "\uE438";

        public const string IconMatLinkOff = "\uE16F";

        /// <summary>
        /// Equal to IconGOther.
        /// </summary>
        public const string IconMatLink = "\uE157";

        public const string IconMatLinearScale = "\uE260";

        public const string IconMatLineWeight = "\uE91A";

        public const string IconMatLineStyle = "\uE919";

        public const string IconMatLineAxis = "\uEA9A";

        public const string IconMatLightbulbOutline = "\uE90F";

        public const string IconMatLightbulbCircle = "\uEBFE";

        public const string IconMatLightbulb = "\uE0F0";

        public const string IconMatLightMode = "\uE518";

        public const string IconMatLight = "\uF02A";

        /// <summary>
        /// IconMatLibraryMusic, IconMatLibraryBooks and IconMatLibraryAdd equal
        /// IconMatMyLibraryMusic, IconMatMyLibraryBooks and IconMatMyLibraryAdd, pair by pair. The
        /// first of these pairs also equals IconGRepeat.
        /// </summary>
        public const string IconMatLibraryMusic = "\uE030";

        public const string IconMatLibraryBooks = "\uE02F";

        public const string IconMatLibraryAddCheck = "\uE9B7";

        public const string IconMatLibraryAdd = "\uE02E";

        public const string IconMatLensBlur = "\uF029";

        public const string IconMatLens = "\uE3FA";

        public const string IconMatLegendToggle = "\uF11B";

        public const string IconMatLeaveBagsAtHome = "\uF21B";

        public const string IconMatLeakRemove = "\uE3F9";

        public const string IconMatLeakAdd = "\uE3F8";

        public const string IconMatLeaderboard = "\uF20C";

        public const string IconMatLayersClear = "\uE53C";

        public const string IconMatLayers = "\uE53B";

        public const string IconMatLaunch = "\uE895";

        public const string IconMatLastPage = "\uE5DD";

        public const string IconMatLaptopWindows = "\uE321";

        public const string IconMatLaptopMac = "\uE320";

        public const string IconMatLaptopChromebook = "\uE31F";

        public const string IconMatLaptop = "\uE31E";

        public const string IconMatLanguage = "\uE894";

        public const string IconMatLandslide = "\uEBD7";

        public const string IconMatLandscape = "\uE3F7";

        public const string IconMatLan = "\uEB2F";

        public const string IconMatLabelOutline = "\uE893";

        public const string IconMatLabelOff = "\uE9B6";

        public const string IconMatLabelImportantOutline = "\uE948";

        public const string IconMatLabelImportant = "\uE937";

        public const string IconMatLabel = "\uE892";

        /// <summary>
        /// Opens the M group of the Mat block.
        /// </summary>
        public const string IconMatMyLocation = "\uE55C";

        public const string IconMatMyLibraryMusic = "\uE030";

        public const string IconMatMyLibraryBooks = "\uE02F";

        public const string IconMatMyLibraryAdd = "\uE02E";

        public const string IconMatMusicVideo = "\uE063";

        public const string IconMatMusicOff = "\uE440";

        public const string IconMatMusicNote = "\uE405";

        public const string IconMatMuseum = "\uEA36";

        public const string IconMatMultitrackAudio = "\uE1B8";

        public const string IconMatMultipleStop = "\uF1B9";

        public const string IconMatMultilineChart = "\uE6DF";

        public const string IconMatMp = "\uE9C3";

        public const string IconMatMoving = "\uE501";

        public const string IconMatMovieFilter = "\uE43A";

        public const string IconMatMovieCreation = "\uE404";

        public const string IconMatMovie = "\uE02C";

        public const string IconMatMoveUp = "\uEB64";

        public const string IconMatMoveToInbox = "\uE168";

        public const string IconMatMoveDown = "\uEB61";

        public const string IconMatMouse = "\uE323";

        public const string IconMatMotorcycle = "\uE91B";

        public const string IconMatMotionPhotosPaused = "\uE9C2";

        public const string IconMatMotionPhotosPause = "\uF227";

        public const string IconMatMotionPhotosOn = "\uE9C1";

        public const string IconMatMotionPhotosOff = "\uE9C0";

        public const string IconMatMotionPhotosAuto = "\uF03A";

        public const string IconMatMosque = "\uEAB2";

        public const string IconMatMoreVert = "\uE5D4";

        public const string IconMatMoreTime = "\uEA5D";

        /// <summary>
        /// Same string as IconMatKeyboardControl.
        /// </summary>
        public const string IconMatMoreHoriz = "\uE5D3";

        public const string IconMatMore = "\uE619";

        public const string IconMatMoped = "\uEB28";

        public const string IconMatMoodBad = "\uE7F3";

        public const string IconMatMood = "\uE7F2";

        public const string IconMatMonochromePhotos = "\uE403";

        public const string IconMatMonitorWeight = "\uF039";

        public const string IconMatMonitorHeart = "\uEAA2";

        public const string IconMatMonitor = "\uEF5B";

        public const string IconMatMoneyOffCsred = "\uF038";

        public const string IconMatMoneyOff = "\uE25C";

        public const string IconMatMoney = "\uE57D";

        public const string IconMatMonetizationOn = "\uE263";

        public const string IconMatModelTraining = "\uF0CF";

        public const string IconMatModeStandby = "\uF037";

        public const string IconMatModeOfTravel = "\uE7CE";

        public const string IconMatModeNight = "\uF036";

        public const string IconMatModeFanOff = "\uEC17";

        public const string IconMatModeEditOutline = "\uF035";

        public const string IconMatModeEdit = "\uE254";

        public const string IconMatModeComment = "\uE253";

        public const string IconMatMode = "\uF097";

        public const string IconMatMobiledataOff = "\uF034";

        public const string IconMatMobileScreenShare = "\uE0E7";

        public const string IconMatMobileOff = "\uE201";

        public const string IconMatMobileFriendly = "\uE200";

        public const string IconMatMms = "\uE618";

        /// <summary>
        /// Equal to IconGPause.
        /// </summary>
        public const string IconMatMissedVideoCall = "\uE073";

        public const string IconMatMiscellaneousServices = "\uF10C";

        public const string IconMatMinorCrash = "\uEBF1";

        public const string IconMatMinimize = "\uE931";

        public const string IconMatMilitaryTech = "\uEA3F";

        public const string IconMatMicrowave = "\uF204";

        public const string IconMatMicOff = "\uE02B";

        public const string IconMatMicNone = "\uE02A";

        public const string IconMatMicExternalOn = "\uEF5A";

        public const string IconMatMicExternalOff = "\uEF59";

        public const string IconMatMic = "\uE029";

        /// <summary>
        /// IconMatMessengerOutline and IconMatMessenger mirror the two chat-bubble values.
        /// </summary>
        public const string IconMatMessengerOutline = "\uE0CB";

        public const string IconMatMessenger = "\uE0CA";

        public const string IconMatMessage = "\uE0C9";

        public const string IconMatMergeType = "\uE252";

        public const string IconMatMerge = "\uEB98";

        public const string IconMatMenuOpen = "\uE9BD";

        public const string IconMatMenuBook = "\uEA19";

        public const string IconMatMenu = "\uE5D2";

        public const string IconMatMemory = "\uE322";

        public const string IconMatMeetingRoom = "\uEB4F";

        public const string IconMatMedicationLiquid = "\uEA87";

        public const string IconMatMedication = "\uF033";

        public const string IconMatMedicalServices = "\uF109";

        public const string IconMatMedicalInformation = "\uEBED";

        public const string IconMatMediation = "\uEFA7";

        public const string IconMatMediaBluetoothOn = "\uF032";

        public const string IconMatMediaBluetoothOff = "\uF031";

        public const string IconMatMaximize = "\uE930";

        public const string IconMatMasks = "\uF218";

        public const string IconMatMarkunreadMailbox = "\uE89B";

        public const string IconMatMarkunread = "\uE159";

        public const string IconMatMarkUnreadChatAlt = "\uEB9D";

        public const string IconMatMarkEmailUnread = "\uF18A";

        public const string IconMatMarkEmailRead = "\uF18C";

        public const string IconMatMarkChatUnread = "\uF189";

        public const string IconMatMarkChatRead = "\uF18B";

        public const string IconMatMarkAsUnread = "\uE9BC";

        public const string IconMatMargin = "\uE9BB";

        public const string IconMatMapsUgc = "\uEF58";

        /// <summary>
        /// Shares its value with IconFaCamera.
        /// </summary>
        public const string IconMatMapsHomeWork = "\uF030";

        public const string IconMatMap = "\uE55B";

        public const string IconMatManageSearch = "\uF02F";

        public const string IconMatManageHistory = "\uEBE7";

        public const string IconMatManageAccounts = "\uF02E";

        public const string IconMatMan = "\uE4EB";

        public const string IconMatMale = "\uE58E";

        public const string IconMatMailOutline = "\uE0E1";

        public const string IconMatMailLock = "\uEC0A";

        public const string IconMatMail = "\uE158";

        /// <summary>
        /// Opens the N group of the Mat block.
        /// </summary>
        public const string IconMatNumbers = "\uEAC7";

        /// <summary>
        /// IconMatNowWidgets equals IconMatWidgets, and IconMatNowWallpaper equals
        /// IconMatWallpaper.
        /// </summary>
        public const string IconMatNowWidgets = "\uE1BD";

        public const string IconMatNowWallpaper = "\uE1BC";

        public const string IconMatNotificationsPaused = "\uE7F8";

        /// <summary>
        /// IconMatNotificationsOn and IconMatNotificationsActive hold the same value.
        /// </summary>
        public const string IconMatNotificationsOn = "\uE7F7";

        public const string IconMatNotificationsOff = "\uE7F6";

        public const string IconMatNotificationsNone = "\uE7F5";

        public const string IconMatNotificationsActive = "\uE7F7";

        public const string IconMatNotifications = "\uE7F4";

        public const string IconMatNotificationImportant = "\uE004";

        public const string IconMatNotificationAdd = "\uE399";

        public const string IconMatNotes = "\uE26C";

        public const string IconMatNoteAlt = "\uF040";

        public const string IconMatNoteAdd = "\uE89C";

        public const string IconMatNote = "\uE06F";

        public const string IconMatNotStarted = "\uF0D1";

        public const string IconMatNotListedLocation = "\uE575";

        public const string IconMatNotInterested = "\uE033";

        public const string IconMatNotAccessible = "\uF0FE";

        public const string IconMatNorthWest = "\uF1E2";

        public const string IconMatNorthEast = "\uF1E1";

        public const string IconMatNorth = "\uF1E0";

        public const string IconMatNordicWalking = "\uE50E";

        public const string IconMatNoiseControlOff = "\uEBF3";

        public const string IconMatNoiseAware = "\uEBEC";

        public const string IconMatNoTransfer = "\uF1D5";

        public const string IconMatNoStroller = "\uF1AF";

        public const string IconMatNoSim = "\uE0CC";

        public const string IconMatNoPhotography = "\uF1A8";

        public const string IconMatNoMeetingRoom = "\uEB4E";

        public const string IconMatNoMealsOuline = "\uF229";

        public const string IconMatNoMeals = "\uF1D6";

        public const string IconMatNoLuggage = "\uF23B";

        public const string IconMatNoFood = "\uF1A7";

        public const string IconMatNoFlash = "\uF1A6";

        public const string IconMatNoEncryptionGmailerrorred = "\uF03F";

        public const string IconMatNoEncryption = "\uE641";

        public const string IconMatNoDrinks = "\uF1A5";

        public const string IconMatNoCrash = "\uEBF0";

        public const string IconMatNoCell = "\uF1A4";

        public const string IconMatNoBackpack = "\uF237";

        /// <summary>
        /// Same code point as IconFaPictureO and IconFaImage.
        /// </summary>
        public const string IconMatNoAccounts = "\uF03E";

        public const string IconMatNightsStay = "\uEA46";

        public const string IconMatNightlightRound = "\uEF5E";

        public const string IconMatNightlight = "\uF03D";

        public const string IconMatNightlife = "\uEA62";

        public const string IconMatNightShelter = "\uF1F1";

        public const string IconMatNfc = "\uE1BB";

        public const string IconMatNextWeek = "\uE16A";

        public const string IconMatNextPlan = "\uEF5D";

        public const string IconMatNewspaper = "\uEB81";

        /// <summary>
        /// Equal to IconGRefresh.
        /// </summary>
        public const string IconMatNewReleases = "\uE031";

        /// <summary>
        /// Shares its value with IconElliptical.
        /// </summary>
        public const string IconMatNewLabel = "\uE609";

        public const string IconMatNetworkWifi3Bar = "\uEBE1";

        public const string IconMatNetworkWifi2Bar = "\uEBD6";

        public const string IconMatNetworkWifi1Bar = "\uEBE4";

        public const string IconMatNetworkWifi = "\uE1BA";

        public const string IconMatNetworkPing = "\uEBCA";

        public const string IconMatNetworkLocked = "\uE61A";

        public const string IconMatNetworkCheck = "\uE640";

        public const string IconMatNetworkCell = "\uE1B9";

        public const string IconMatNestCamWiredStand = "\uEC16";

        public const string IconMatNearbyOff = "\uF03C";

        public const string IconMatNearbyError = "\uF03B";

        public const string IconMatNearMeDisabled = "\uF1EF";

        public const string IconMatNearMe = "\uE569";

        public const string IconMatNavigation = "\uE55D";

        public const string IconMatNavigateNext = "\uE409";

        public const string IconMatNavigateBefore = "\uE408";

        public const string IconMatNaturePeople = "\uE407";

        public const string IconMatNature = "\uE406";

        public const string IconMatNat = "\uEF5C";

        /// <summary>
        /// Opens the O group of the Mat block.
        /// </summary>
        public const string IconMatOutput = "\uEBBE";

        public const string IconMatOutlinedFlag = "\uE16E";

        public const string IconMatOutlet = "\uF1D4";

        public const string IconMatOutgoingMail = "\uF0D2";

        public const string IconMatOutdoorGrill = "\uEA47";

        public const string IconMatOutbox = "\uEF5F";

        public const string IconMatOutbound = "\uE1CA";

        public const string IconMatOutbond = "\uF228";

        public const string IconMatOtherHouses = "\uE58C";

        public const string IconMatOpenWith = "\uE89F";

        public const string IconMatOpenInNewOff = "\uE4F6";

        public const string IconMatOpenInNew = "\uE89E";

        public const string IconMatOpenInFull = "\uF1CE";

        public const string IconMatOpenInBrowser = "\uE89D";

        public const string IconMatOpacity = "\uE91C";

        public const string IconMatOnlinePrediction = "\uF0EB";

        public const string IconMatOndemandVideo = "\uE63A";

        public const string IconMatOnDeviceTraining = "\uEBFD";

        public const string IconMatOilBarrel = "\uEC15";

        public const string IconMatOfflineShare = "\uE9C5";

        public const string IconMatOfflinePin = "\uE90A";

        public const string IconMatOfflineBolt = "\uE932";

        /// <summary>
        /// Opens the P group of the Mat block.
        /// </summary>
        public const string IconMatPushPin = "\uF10D";

        public const string IconMatPunchClock = "\uEAA8";

        public const string IconMatPublishedWithChanges = "\uF232";

        public const string IconMatPublish = "\uE255";

        public const string IconMatPublicOff = "\uF1CA";

        public const string IconMatPublic = "\uE80B";

        public const string IconMatPsychology = "\uEA4A";

        public const string IconMatPropaneTank = "\uEC13";

        public const string IconMatPropane = "\uEC14";

        public const string IconMatProductionQuantityLimits = "\uE1D1";

        public const string IconMatPrivateConnectivity = "\uE744";

        public const string IconMatPrivacyTip = "\uF0DC";

        public const string IconMatPriorityHigh = "\uE645";

        public const string IconMatPrintDisabled = "\uE9CF";

        public const string IconMatPrint = "\uE8AD";

        public const string IconMatPriceCheck = "\uF04B";

        public const string IconMatPriceChange = "\uF04A";

        public const string IconMatPreview = "\uF1C5";

        public const string IconMatPresentToAll = "\uE0DF";

        public const string IconMatPregnantWoman = "\uE91E";

        public const string IconMatPrecisionManufacturing = "\uF049";

        public const string IconMatPowerSettingsNew = "\uE8AC";

        public const string IconMatPowerOff = "\uE646";

        public const string IconMatPowerInput = "\uE336";

        public const string IconMatPower = "\uE63C";

        public const string IconMatPostAdd = "\uEA20";

        public const string IconMatPortrait = "\uE416";

        public const string IconMatPortableWifiOff = "\uE0CE";

        public const string IconMatPool = "\uEB48";

        public const string IconMatPolymer = "\uE8AB";

        public const string IconMatPolyline = "\uEBBB";

        public const string IconMatPoll = "\uE801";

        public const string IconMatPolicy = "\uEA17";

        public const string IconMatPointOfSale = "\uF17E";

        public const string IconMatPodcasts = "\uF048";

        public const string IconMatPlusOne = "\uE800";

        public const string IconMatPlumbing = "\uF107";

        public const string IconMatPlaylistRemove = "\uEB80";

        public const string IconMatPlaylistPlay = "\uE05F";

        public const string IconMatPlaylistAddCircle = "\uE7E5";

        public const string IconMatPlaylistAddCheckCircle = "\uE7E6";

        public const string IconMatPlaylistAddCheck = "\uE065";

        public const string IconMatPlaylistAdd = "\uE03B";

        public const string IconMatPlayLesson = "\uF047";

        /// <summary>
        /// Same code point as IconSGolf.
        /// </summary>
        public const string IconMatPlayForWork = "\uE906";

        public const string IconMatPlayDisabled = "\uEF6A";

        public const string IconMatPlayCircleOutline = "\uE039";

        /// <summary>
        /// IconMatPlayCircleFilled and IconMatPlayCircleFill are the same string. IconMatPlayCircle
        /// has another value.
        /// </summary>
        public const string IconMatPlayCircleFilled = "\uE038";

        public const string IconMatPlayCircleFill = "\uE038";

        public const string IconMatPlayCircle = "\uE1C4";

        public const string IconMatPlayArrow = "\uE037";

        public const string IconMatPlagiarism = "\uEA5A";

        public const string IconMatPlace = "\uE55F";

        public const string IconMatPix = "\uEAA3";

        public const string IconMatPivotTableChart = "\uE9CE";

        public const string IconMatPinch = "\uEB38";

        public const string IconMatPinInvoke = "\uE763";

        public const string IconMatPinEnd = "\uE767";

        public const string IconMatPinDrop = "\uE55E";

        public const string IconMatPin = "\uF045";

        public const string IconMatPieChartOutlined = "\uE6C5";

        public const string IconMatPieChartOutline = "\uF044";

        public const string IconMatPieChart = "\uE6C4";

        public const string IconMatPictureInPictureAlt = "\uE911";

        public const string IconMatPictureInPicture = "\uE8AA";

        public const string IconMatPictureAsPdf = "\uE415";

        public const string IconMatPianoOff = "\uE520";

        public const string IconMatPiano = "\uE521";

        public const string IconMatPhp = "\uEB8F";

        public const string IconMatPhotoSizeSelectSmall = "\uE434";

        public const string IconMatPhotoSizeSelectLarge = "\uE433";

        public const string IconMatPhotoSizeSelectActual = "\uE432";

        public const string IconMatPhotoLibrary = "\uE413";

        public const string IconMatPhotoFilter = "\uE43B";

        public const string IconMatPhotoCameraFront = "\uEF69";

        public const string IconMatPhotoCameraBack = "\uEF68";

        public const string IconMatPhotoCamera = "\uE412";

        public const string IconMatPhotoAlbum = "\uE411";

        public const string IconMatPhoto = "\uE410";

        public const string IconMatPhonelinkSetup = "\uE0DE";

        public const string IconMatPhonelinkRing = "\uE0DD";

        public const string IconMatPhonelinkOff = "\uE327";

        public const string IconMatPhonelinkLock = "\uE0DC";

        public const string IconMatPhonelinkErase = "\uE0DB";

        public const string IconMatPhonelink = "\uE326";

        public const string IconMatPhonePaused = "\uE620";

        /// <summary>
        /// Equal to IconSPremium.
        /// </summary>
        public const string IconMatPhoneMissed = "\uE61F";

        public const string IconMatPhoneLocked = "\uE61E";

        public const string IconMatPhoneIphone = "\uE325";

        public const string IconMatPhoneInTalk = "\uE61D";

        public const string IconMatPhoneForwarded = "\uE61C";

        public const string IconMatPhoneEnabled = "\uE9CD";

        public const string IconMatPhoneDisabled = "\uE9CC";

        public const string IconMatPhoneCallback = "\uE649";

        public const string IconMatPhoneBluetoothSpeaker = "\uE61B";

        public const string IconMatPhoneAndroid = "\uE324";

        public const string IconMatPhone = "\uE0CD";

        public const string IconMatPhishing = "\uEAD7";

        public const string IconMatPets = "\uE91D";

        public const string IconMatPestControlRodent = "\uF0FD";

        public const string IconMatPestControl = "\uF0FA";

        public const string IconMatPersonalVideo = "\uE63B";

        public const string IconMatPersonalInjury = "\uE6DA";

        public const string IconMatPersonSearch = "\uF106";

        public const string IconMatPersonRemoveAlt1 = "\uEF67";

        public const string IconMatPersonRemove = "\uEF66";

        public const string IconMatPersonPinCircle = "\uE56A";

        /// <summary>
        /// Same code point as IconMatLocationHistory.
        /// </summary>
        public const string IconMatPersonPin = "\uE55A";

        public const string IconMatPersonOutline = "\uE7FF";

        public const string IconMatPersonOff = "\uE510";

        public const string IconMatPersonAddDisabled = "\uE9CB";

        public const string IconMatPersonAddAlt1 = "\uEF65";

        public const string IconMatPersonAddAlt = "\uEA4D";

        public const string IconMatPersonAdd = "\uE7FE";

        public const string IconMatPerson = "\uE7FD";

        public const string IconMatPermScanWifi = "\uE8A9";

        public const string IconMatPermPhoneMsg = "\uE8A8";

        public const string IconMatPermMedia = "\uE8A7";

        public const string IconMatPermIdentity = "\uE8A6";

        /// <summary>
        /// IconMatPermDeviceInformation and IconMatPermDeviceInfo hold one value.
        /// </summary>
        public const string IconMatPermDeviceInformation = "\uE8A5";

        public const string IconMatPermDeviceInfo = "\uE8A5";

        public const string IconMatPermDataSetting = "\uE8A4";

        /// <summary>
        /// IconMatPermContactCalendar and IconMatPermContactCal hold one value.
        /// </summary>
        public const string IconMatPermContactCalendar = "\uE8A3";

        public const string IconMatPermContactCal = "\uE8A3";

        public const string IconMatPermCameraMic = "\uE8A2";

        public const string IconMatPercent = "\uEB58";

        public const string IconMatPeopleOutline = "\uE7FC";

        public const string IconMatPeopleAlt = "\uEA21";

        public const string IconMatPeople = "\uE7FB";

        public const string IconMatPentagon = "\uEB50";

        public const string IconMatPendingActions = "\uF1BB";

        public const string IconMatPending = "\uEF64";

        public const string IconMatPedalBike = "\uEB29";

        public const string IconMatPaypal = "\uEA8D";

        public const string IconMatPayments = "\uEF63";

        public const string IconMatPayment = "\uE8A1";

        public const string IconMatPausePresentation = "\uE0EA";

        public const string IconMatPauseCircleOutline = "\uE036";

        public const string IconMatPauseCircleFilled = "\uE035";

        public const string IconMatPauseCircle = "\uE1A2";

        public const string IconMatPause = "\uE034";

        public const string IconMatPattern = "\uF043";

        public const string IconMatPassword = "\uF042";

        public const string IconMatPartyMode = "\uE7FA";

        public const string IconMatPark = "\uEA63";

        public const string IconMatParagliding = "\uE50F";

        public const string IconMatPanoramaWideAngleSelect = "\uEF62";

        public const string IconMatPanoramaWideAngle = "\uE40F";

        public const string IconMatPanoramaVerticalSelect = "\uEF61";

        public const string IconMatPanoramaVertical = "\uE40E";

        public const string IconMatPanoramaPhotosphereSelect = "\uE9CA";

        public const string IconMatPanoramaPhotosphere = "\uE9C9";

        public const string IconMatPanoramaHorizontalSelect = "\uEF60";

        public const string IconMatPanoramaHorizontal = "\uE40D";

        /// <summary>
        /// IconMatPanoramaFisheye and IconMatPanoramaFishEye differ only in letter case and hold
        /// the same value.
        /// </summary>
        public const string IconMatPanoramaFisheye = "\uE40C";

        public const string IconMatPanoramaFishEye = "\uE40C";

        public const string IconMatPanorama = "\uE40B";

        public const string IconMatPanToolAlt = "\uEBB9";

        public const string IconMatPanTool = "\uE925";

        public const string IconMatPalette = "\uE40A";

        public const string IconMatPaid = "\uF041";

        public const string IconMatPageview = "\uE8A0";

        public const string IconMatPages = "\uE7F9";

        public const string IconMatPadding = "\uE9C8";

        /// <summary>
        /// Opens the Q group of the Mat block.
        /// </summary>
        public const string IconMatQuora = "\uEA98";

        public const string IconMatQuiz = "\uF04C";

        public const string IconMatQuickreply = "\uEF6C";

        /// <summary>
        /// IconMatQuickContactsMail equals IconMatContactMail, and IconMatQuickContactsDialer
        /// equals IconMatContactPhone.
        /// </summary>
        public const string IconMatQuickContactsMail = "\uE0D0";

        public const string IconMatQuickContactsDialer = "\uE0CF";

        public const string IconMatQueuePlayNext = "\uE066";

        public const string IconMatQueueMusic = "\uE03D";

        public const string IconMatQueue = "\uE03C";

        public const string IconMatQuestionMark = "\uEB8B";

        public const string IconMatQuestionAnswer = "\uE8AF";

        public const string IconMatQueryStats = "\uE4FC";

        public const string IconMatQueryBuilder = "\uE8AE";

        public const string IconMatQrCodeScanner = "\uF206";

        public const string IconMatQrCode2 = "\uE00A";

        public const string IconMatQrCode = "\uEF6B";

        /// <summary>
        /// Opens the R group of the Mat block.
        /// </summary>
        public const string IconMatRvHookup = "\uE642";

        public const string IconMatRunningWithErrors = "\uE51D";

        public const string IconMatRunCircle = "\uEF6F";

        public const string IconMatRuleFolder = "\uF1C9";

        public const string IconMatRule = "\uF1C2";

        public const string IconMatRtt = "\uE9AD";

        public const string IconMatRsvp = "\uF055";

        public const string IconMatRssFeed = "\uE0E5";

        public const string IconMatRowing = "\uE921";

        public const string IconMatRouter = "\uE328";

        public const string IconMatRoute = "\uEACD";

        public const string IconMatRoundedCorner = "\uE920";

        public const string IconMatRoundaboutRight = "\uEBA3";

        public const string IconMatRoundaboutLeft = "\uEB99";

        public const string IconMatRotateRight = "\uE41A";

        public const string IconMatRotateLeft = "\uE419";

        public const string IconMatRotate90DegreesCw = "\uEAAB";

        public const string IconMatRotate90DegreesCcw = "\uE418";

        public const string IconMatRoomService = "\uEB49";

        public const string IconMatRoomPreferences = "\uF1B8";

        public const string IconMatRoom = "\uE8B4";

        /// <summary>
        /// Equal to IconFaLineChart.
        /// </summary>
        public const string IconMatRoofing = "\uF201";

        public const string IconMatRollerSkating = "\uEBCD";

        public const string IconMatRollerShadesClosed = "\uEC11";

        public const string IconMatRollerShades = "\uEC12";

        public const string IconMatRocketLaunch = "\uEB9B";

        public const string IconMatRocket = "\uEBA5";

        public const string IconMatRingVolume = "\uE0D1";

        public const string IconMatRiceBowl = "\uF1F5";

        /// <summary>
        /// Same code point as IconFaChevronRight.
        /// </summary>
        public const string IconMatReviews = "\uF054";

        public const string IconMatRestorePage = "\uE929";

        public const string IconMatRestoreFromTrash = "\uE938";

        public const string IconMatRestore = "\uE8B3";

        public const string IconMatRestaurantMenu = "\uE561";

        public const string IconMatRestaurant = "\uE56C";

        public const string IconMatRestartAlt = "\uF053";

        public const string IconMatResetTv = "\uE9D9";

        public const string IconMatRequestQuote = "\uF1B6";

        public const string IconMatRequestPage = "\uF22C";

        public const string IconMatReportProblem = "\uE8B2";

        public const string IconMatReportOff = "\uE170";

        public const string IconMatReportGmailerrorred = "\uF052";

        public const string IconMatReport = "\uE160";

        public const string IconMatReplyAll = "\uE15F";

        public const string IconMatReply = "\uE15E";

        public const string IconMatReplayCircleFilled = "\uE9D8";

        public const string IconMatReplay5 = "\uE05B";

        public const string IconMatReplay30 = "\uE05A";

        public const string IconMatReplay10 = "\uE059";

        public const string IconMatReplay = "\uE042";

        public const string IconMatRepeatOneOn = "\uE9D7";

        public const string IconMatRepeatOne = "\uE041";

        public const string IconMatRepeatOn = "\uE9D6";

        public const string IconMatRepeat = "\uE040";

        public const string IconMatReorder = "\uE8FE";

        public const string IconMatRemoveShoppingCart = "\uE928";

        public const string IconMatRemoveRoad = "\uEBFC";

        public const string IconMatRemoveRedEye = "\uE417";

        public const string IconMatRemoveModerator = "\uE9D4";

        public const string IconMatRemoveFromQueue = "\uE067";

        public const string IconMatRemoveDone = "\uE9D3";

        public const string IconMatRemoveCircleOutline = "\uE15D";

        public const string IconMatRemoveCircle = "\uE15C";

        public const string IconMatRemove = "\uE15B";

        public const string IconMatRememberMe = "\uF051";

        public const string IconMatRefresh = "\uE5D5";

        public const string IconMatReduceCapacity = "\uF21C";

        public const string IconMatRedo = "\uE15A";

        public const string IconMatRedeem = "\uE8B1";

        public const string IconMatReddit = "\uEAA0";

        public const string IconMatRecycling = "\uE760";

        public const string IconMatRectangle = "\uEB54";

        public const string IconMatRecordVoiceOver = "\uE91F";

        public const string IconMatRecommend = "\uE9D2";

        public const string IconMatRecentActors = "\uE03F";

        public const string IconMatReceiptLong = "\uEF6E";

        public const string IconMatReceipt = "\uE8B0";

        public const string IconMatRealEstateAgent = "\uE73A";

        public const string IconMatReadMore = "\uEF6D";

        public const string IconMatRawOn = "\uF050";

        public const string IconMatRawOff = "\uF04F";

        public const string IconMatRateReview = "\uE560";

        public const string IconMatRampRight = "\uEB96";

        public const string IconMatRampLeft = "\uEB9C";

        public const string IconMatRamenDining = "\uEA64";

        public const string IconMatRailwayAlert = "\uE9D1";

        /// <summary>
        /// Two values serve four names. Unchecked and Off share one code point, and On and Checked
        /// share the next code point up.
        /// </summary>
        public const string IconMatRadioButtonUnchecked = "\uE836";

        public const string IconMatRadioButtonOn = "\uE837";

        public const string IconMatRadioButtonOff = "\uE836";

        public const string IconMatRadioButtonChecked = "\uE837";

        public const string IconMatRadio = "\uE03E";

        public const string IconMatRadar = "\uF04E";

        public const string IconMatRMobiledata = "\uF04D";

        /// <summary>
        /// Opens the S group of the Mat block. IconMatSystemUpdateTv and IconMatSystemUpdateAlt are
        /// the same string.
        /// </summary>
        public const string IconMatSystemUpdateTv = "\uE8D7";

        public const string IconMatSystemUpdateAlt = "\uE8D7";

        public const string IconMatSystemUpdate = "\uE62A";

        public const string IconMatSystemSecurityUpdateWarning = "\uF074";

        public const string IconMatSystemSecurityUpdateGood = "\uF073";

        public const string IconMatSystemSecurityUpdate = "\uF072";

        public const string IconMatSyncProblem = "\uE629";

        public const string IconMatSyncLock = "\uEAEE";

        public const string IconMatSyncDisabled = "\uE628";

        public const string IconMatSyncAlt = "\uEA18";

        /// <summary>
        /// Equal to IconSScaleUnbalanced.
        /// </summary>
        public const string IconMatSync = "\uE627";

        public const string IconMatSynagogue = "\uEAB0";

        public const string IconMatSwitchVideo = "\uE41F";

        public const string IconMatSwitchRight = "\uF1D2";

        public const string IconMatSwitchLeft = "\uF1D1";

        public const string IconMatSwitchCamera = "\uE41E";

        public const string IconMatSwitchAccount = "\uE9ED";

        public const string IconMatSwitchAccessShortcutAdd = "\uE7E2";

        public const string IconMatSwitchAccessShortcut = "\uE7E1";

        public const string IconMatSwipeVertical = "\uEB51";

        public const string IconMatSwipeUpAlt = "\uEB35";

        public const string IconMatSwipeUp = "\uEB2E";

        public const string IconMatSwipeRightAlt = "\uEB56";

        public const string IconMatSwipeRight = "\uEB52";

        public const string IconMatSwipeLeftAlt = "\uEB33";

        public const string IconMatSwipeLeft = "\uEB59";

        public const string IconMatSwipeDownAlt = "\uEB30";

        public const string IconMatSwipeDown = "\uEB53";

        public const string IconMatSwipe = "\uE9EC";

        /// <summary>
        /// IconMatSwapVerticalCircle and IconMatSwapVertCircle hold the same value.
        /// </summary>
        public const string IconMatSwapVerticalCircle = "\uE8D6";

        public const string IconMatSwapVertCircle = "\uE8D6";

        public const string IconMatSwapVert = "\uE8D5";

        public const string IconMatSwapHorizontalCircle = "\uE933";

        public const string IconMatSwapHoriz = "\uE8D4";

        public const string IconMatSwapCalls = "\uE0D7";

        public const string IconMatSurroundSound = "\uE049";

        public const string IconMatSurfing = "\uE515";

        public const string IconMatSupportAgent = "\uF0E2";

        public const string IconMatSupport = "\uEF73";

        public const string IconMatSupervisorAccount = "\uE8D3";

        public const string IconMatSupervisedUserCircle = "\uE939";

        public const string IconMatSuperscript = "\uF112";

        public const string IconMatSunnySnowing = "\uE819";

        public const string IconMatSunny = "\uE81A";

        public const string IconMatSummarize = "\uF071";

        public const string IconMatSubway = "\uE56F";

        public const string IconMatSubtitlesOff = "\uEF72";

        public const string IconMatSubtitles = "\uE048";

        public const string IconMatSubscriptions = "\uE064";

        public const string IconMatSubscript = "\uF111";

        public const string IconMatSubject = "\uE8D2";

        public const string IconMatSubdirectoryArrowRight = "\uE5DA";

        public const string IconMatSubdirectoryArrowLeft = "\uE5D9";

        public const string IconMatStyle = "\uE41D";

        public const string IconMatStroller = "\uF1AE";

        public const string IconMatStrikethroughS = "\uE257";

        public const string IconMatStreetview = "\uE56E";

        public const string IconMatStream = "\uE9E9";

        public const string IconMatStraighten = "\uE41C";

        public const string IconMatStraight = "\uEB95";

        public const string IconMatStorm = "\uF070";

        public const string IconMatStorefront = "\uEA12";

        public const string IconMatStoreMallDirectory = "\uE563";

        public const string IconMatStore = "\uE8D1";

        public const string IconMatStorage = "\uE1DB";

        public const string IconMatStopScreenShare = "\uE0E3";

        public const string IconMatStopCircle = "\uEF71";

        public const string IconMatStop = "\uE047";

        public const string IconMatStickyNote2 = "\uF1FC";

        public const string IconMatStayPrimaryPortrait = "\uE0D6";

        public const string IconMatStayPrimaryLandscape = "\uE0D5";

        public const string IconMatStayCurrentPortrait = "\uE0D4";

        public const string IconMatStayCurrentLandscape = "\uE0D3";

        public const string IconMatStart = "\uE089";

        public const string IconMatStars = "\uE8D0";

        public const string IconMatStarRate = "\uF0EC";

        public const string IconMatStarPurple500 = "\uF09A";

        public const string IconMatStarOutline = "\uF06F";

        public const string IconMatStarHalf = "\uE839";

        public const string IconMatStarBorderPurple500 = "\uF099";

        public const string IconMatStarBorder = "\uE83A";

        public const string IconMatStar = "\uE838";

        public const string IconMatStairs = "\uF1A9";

        public const string IconMatStadium = "\uEB90";

        public const string IconMatStackedLineChart = "\uF22B";

        public const string IconMatStackedBarChart = "\uE9E6";

        public const string IconMatSsidChart = "\uEB66";

        public const string IconMatSquareFoot = "\uEA49";

        public const string IconMatSquare = "\uEB36";

        public const string IconMatSportsVolleyball = "\uEA31";

        public const string IconMatSportsTennis = "\uEA32";

        public const string IconMatSportsSoccer = "\uEA2F";

        public const string IconMatSportsScore = "\uF06E";

        public const string IconMatSportsRugby = "\uEA2E";

        public const string IconMatSportsMotorsports = "\uEA2D";

        public const string IconMatSportsMma = "\uEA2C";

        public const string IconMatSportsMartialArts = "\uEAE9";

        public const string IconMatSportsKabaddi = "\uEA34";

        public const string IconMatSportsHockey = "\uEA2B";

        public const string IconMatSportsHandball = "\uEA33";

        public const string IconMatSportsGymnastics = "\uEBC4";

        public const string IconMatSportsGolf = "\uEA2A";

        public const string IconMatSportsFootball = "\uEA29";

        public const string IconMatSportsEsports = "\uEA28";

        public const string IconMatSportsCricket = "\uEA27";

        public const string IconMatSportsBasketball = "\uEA26";

        public const string IconMatSportsBaseball = "\uEA51";

        public const string IconMatSportsBar = "\uF1F3";

        public const string IconMatSports = "\uEA30";

        public const string IconMatSpoke = "\uE9A7";

        public const string IconMatSplitscreen = "\uF06D";

        public const string IconMatSpellcheck = "\uE8CE";

        public const string IconMatSpeed = "\uE9E4";

        public const string IconMatSpeakerPhone = "\uE0D2";

        public const string IconMatSpeakerNotesOff = "\uE92A";

        public const string IconMatSpeakerNotes = "\uE8CD";

        public const string IconMatSpeakerGroup = "\uE32E";

        public const string IconMatSpeaker = "\uE32D";

        public const string IconMatSpatialTracking = "\uEBEA";

        public const string IconMatSpatialAudioOff = "\uEBE8";

        public const string IconMatSpatialAudio = "\uEBEB";

        public const string IconMatSpaceDashboard = "\uE66B";

        public const string IconMatSpaceBar = "\uE256";

        public const string IconMatSpa = "\uEB4C";

        public const string IconMatSouthWest = "\uF1E5";

        public const string IconMatSouthEast = "\uF1E4";

        public const string IconMatSouthAmerica = "\uE7E4";

        public const string IconMatSouth = "\uF1E3";

        public const string IconMatSource = "\uF1C4";

        public const string IconMatSoupKitchen = "\uE7D3";

        public const string IconMatSos = "\uEBF7";

        public const string IconMatSortByAlpha = "\uE053";

        public const string IconMatSort = "\uE164";

        public const string IconMatSolarPower = "\uEC0F";

        public const string IconMatSocialDistance = "\uE1CB";

        public const string IconMatSoap = "\uF1B2";

        public const string IconMatSnowshoeing = "\uE514";

        public const string IconMatSnowmobile = "\uE503";

        public const string IconMatSnowing = "\uE80F";

        public const string IconMatSnowboarding = "\uE513";

        public const string IconMatSnooze = "\uE046";

        public const string IconMatSnippetFolder = "\uF1C7";

        public const string IconMatSnapchat = "\uEA6E";

        public const string IconMatSmsFailed = "\uE626";

        /// <summary>
        /// Shares its value with IconSTemp.
        /// </summary>
        public const string IconMatSms = "\uE625";

        public const string IconMatSmokingRooms = "\uEB4B";

        public const string IconMatSmokeFree = "\uEB4A";

        public const string IconMatSmartphone = "\uE32C";

        public const string IconMatSmartToy = "\uF06C";

        public const string IconMatSmartScreen = "\uF06B";

        public const string IconMatSmartDisplay = "\uF06A";

        public const string IconMatSmartButton = "\uF1C1";

        public const string IconMatSlowMotionVideo = "\uE068";

        public const string IconMatSlideshow = "\uE41B";

        public const string IconMatSledding = "\uE512";

        public const string IconMatSkipPrevious = "\uE045";

        public const string IconMatSkipNext = "\uE044";

        public const string IconMatSkateboarding = "\uE511";

        public const string IconMatSip = "\uF069";

        public const string IconMatSingleBed = "\uEA48";

        public const string IconMatSimCardDownload = "\uF068";

        /// <summary>
        /// Same code point as IconSDash.
        /// </summary>
        public const string IconMatSimCardAlert = "\uE624";

        public const string IconMatSimCard = "\uE32B";

        public const string IconMatSignpost = "\uEB91";

        public const string IconMatSignalWifiStatusbarNull = "\uF067";

        public const string IconMatSignalWifiStatusbarConnectedNoInternet4 = "\uF066";

        public const string IconMatSignalWifiStatusbar4Bar = "\uF065";

        public const string IconMatSignalWifiOff = "\uE1DA";

        public const string IconMatSignalWifiConnectedNoInternet4 = "\uF064";

        public const string IconMatSignalWifiBad = "\uF063";

        public const string IconMatSignalWifi4BarLock = "\uE1D9";

        public const string IconMatSignalWifi4Bar = "\uE1D8";

        public const string IconMatSignalWifi0Bar = "\uF0B0";

        public const string IconMatSignalCellularOff = "\uE1D0";

        public const string IconMatSignalCellularNull = "\uE1CF";

        public const string IconMatSignalCellularNodata = "\uF062";

        public const string IconMatSignalCellularNoSim = "\uE1CE";

        public const string IconMatSignalCellularConnectedNoInternet4Bar = "\uE1CD";

        public const string IconMatSignalCellularConnectedNoInternet0Bar = "\uF0AC";

        public const string IconMatSignalCellularAlt2Bar = "\uEBE3";

        public const string IconMatSignalCellularAlt1Bar = "\uEBDF";

        public const string IconMatSignalCellularAlt = "\uE202";

        public const string IconMatSignalCellular4Bar = "\uE1C8";

        public const string IconMatSignalCellular0Bar = "\uF0A8";

        public const string IconMatSignLanguage = "\uEBE5";

        public const string IconMatSick = "\uF220";

        public const string IconMatShutterSpeed = "\uE43D";

        public const string IconMatShuffleOn = "\uE9E1";

        public const string IconMatShuffle = "\uE043";

        public const string IconMatShower = "\uF061";

        public const string IconMatShowChart = "\uE6E1";

        public const string IconMatShortcut = "\uF060";

        public const string IconMatShortText = "\uE261";

        public const string IconMatShoppingCartCheckout = "\uEB88";

        public const string IconMatShoppingCart = "\uE8CC";

        public const string IconMatShoppingBasket = "\uE8CB";

        public const string IconMatShoppingBag = "\uF1CC";

        public const string IconMatShopify = "\uEA9D";

        public const string IconMatShopTwo = "\uE8CA";

        public const string IconMatShop2 = "\uE19E";

        public const string IconMatShop = "\uE8C9";

        public const string IconMatShieldMoon = "\uEAA9";

        public const string IconMatShield = "\uE9E0";

        public const string IconMatShareLocation = "\uF05F";

        public const string IconMatShareArrivalTime = "\uE524";

        public const string IconMatShare = "\uE80D";

        public const string IconMatSevereCold = "\uEBD3";

        public const string IconMatSettingsVoice = "\uE8C8";

        public const string IconMatSettingsSystemDaydream = "\uE1C3";

        public const string IconMatSettingsSuggest = "\uF05E";

        public const string IconMatSettingsRemote = "\uE8C7";

        public const string IconMatSettingsPower = "\uE8C6";

        public const string IconMatSettingsPhone = "\uE8C5";

        public const string IconMatSettingsOverscan = "\uE8C4";

        public const string IconMatSettingsInputSvideo = "\uE8C3";

        public const string IconMatSettingsInputHdmi = "\uE8C2";

        public const string IconMatSettingsInputComposite = "\uE8C1";

        public const string IconMatSettingsInputComponent = "\uE8C0";

        public const string IconMatSettingsInputAntenna = "\uE8BF";

        public const string IconMatSettingsEthernet = "\uE8BE";

        /// <summary>
        /// IconMatSettingsDisplay and IconMatSettingsBrightness are the same string.
        /// </summary>
        public const string IconMatSettingsDisplay = "\uE8BD";

        public const string IconMatSettingsCell = "\uE8BC";

        public const string IconMatSettingsBrightness = "\uE8BD";

        public const string IconMatSettingsBluetooth = "\uE8BB";

        public const string IconMatSettingsBackupRestore = "\uE8BA";

        public const string IconMatSettingsApplications = "\uE8B9";

        public const string IconMatSettingsAccessibility = "\uF05D";

        public const string IconMatSettings = "\uE8B8";

        public const string IconMatSetMeal = "\uF1EA";

        public const string IconMatSentimentVerySatisfied = "\uE815";

        public const string IconMatSentimentVeryDissatisfied = "\uE814";

        public const string IconMatSentimentSatisfiedAlt = "\uE0ED";

        public const string IconMatSentimentSatisfied = "\uE813";

        public const string IconMatSentimentNeutral = "\uE812";

        public const string IconMatSentimentDissatisfied = "\uE811";

        public const string IconMatSensorsOff = "\uE51F";

        public const string IconMatSensors = "\uE51E";

        public const string IconMatSensorWindow = "\uF1B4";

        public const string IconMatSensorOccupied = "\uEC10";

        public const string IconMatSensorDoor = "\uF1B5";

        public const string IconMatSendToMobile = "\uF05C";

        public const string IconMatSendTimeExtension = "\uEADB";

        public const string IconMatSendAndArchive = "\uEA0C";

        public const string IconMatSend = "\uE163";

        public const string IconMatSell = "\uF05B";

        public const string IconMatSelfImprovement = "\uEA78";

        /// <summary>
        /// Equal to IconGScaledpower and IconGPower.
        /// </summary>
        public const string IconMatSelectAll = "\uE162";

        public const string IconMatSegment = "\uE94B";

        public const string IconMatSecurityUpdateWarning = "\uF05A";

        public const string IconMatSecurityUpdateGood = "\uF059";

        public const string IconMatSecurityUpdate = "\uF058";

        public const string IconMatSecurity = "\uE32A";

        public const string IconMatSearchOff = "\uEA76";

        public const string IconMatSearch = "\uE8B6";

        public const string IconMatSdStorage = "\uE1C2";

        public const string IconMatSdCardAlert = "\uF057";

        /// <summary>
        /// Shares its value with IconSWind.
        /// </summary>
        public const string IconMatSdCard = "\uE623";

        public const string IconMatSd = "\uE9DD";

        public const string IconMatScubaDiving = "\uEBCE";

        public const string IconMatScreenshotMonitor = "\uEC08";

        public const string IconMatScreenshot = "\uF056";

        public const string IconMatScreenShare = "\uE0E2";

        public const string IconMatScreenSearchDesktop = "\uEF70";

        public const string IconMatScreenRotationAlt = "\uEBEE";

        public const string IconMatScreenRotation = "\uE1C1";

        public const string IconMatScreenLockRotation = "\uE1C0";

        public const string IconMatScreenLockPortrait = "\uE1BF";

        public const string IconMatScreenLockLandscape = "\uE1BE";

        public const string IconMatScoreboard = "\uEBD0";

        public const string IconMatScore = "\uE269";

        public const string IconMatScience = "\uEA4B";

        public const string IconMatSchool = "\uE80C";

        public const string IconMatSchema = "\uE4FD";

        public const string IconMatScheduleSend = "\uEA0A";

        public const string IconMatSchedule = "\uE8B5";

        public const string IconMatScatterPlot = "\uE268";

        public const string IconMatScanner = "\uE329";

        public const string IconMatScale = "\uEB5F";

        public const string IconMatSavings = "\uE2EB";

        public const string IconMatSavedSearch = "\uEA11";

        public const string IconMatSaveAs = "\uEB60";

        public const string IconMatSaveAlt = "\uE171";

        public const string IconMatSave = "\uE161";

        public const string IconMatSatelliteAlt = "\uEB3A";

        public const string IconMatSatellite = "\uE562";

        public const string IconMatSanitizer = "\uF21D";

        public const string IconMatSailing = "\uE502";

        public const string IconMatSafetyDivider = "\uE1CC";

        public const string IconMatSafetyCheck = "\uEBEF";

        /// <summary>
        /// Opens the T group of the Mat block.
        /// </summary>
        public const string IconMatTwoWheeler = "\uE9F9";

        public const string IconMatTvOff = "\uE647";

        public const string IconMatTv = "\uE333";

        public const string IconMatTurnedInNot = "\uE8E7";

        public const string IconMatTurnedIn = "\uE8E6";

        public const string IconMatTurnSlightRight = "\uEB9A";

        public const string IconMatTurnSlightLeft = "\uEBA4";

        public const string IconMatTurnSharpRight = "\uEBAA";

        public const string IconMatTurnSharpLeft = "\uEBA7";

        public const string IconMatTurnRight = "\uEBAB";

        public const string IconMatTurnLeft = "\uEBA6";

        public const string IconMatTungsten = "\uF07D";

        public const string IconMatTune = "\uE429";

        public const string IconMatTty = "\uF1AA";

        public const string IconMatTsunami = "\uEBD8";

        public const string IconMatTry = "\uF07C";

        public const string IconMatTroubleshoot = "\uE1D2";

        public const string IconMatTripOrigin = "\uE57B";

        public const string IconMatTrendingUp = "\uE8E5";

        /// <summary>
        /// IconMatTrendingNeutral and IconMatTrendingFlat hold one value.
        /// </summary>
        public const string IconMatTrendingNeutral = "\uE8E4";

        public const string IconMatTrendingFlat = "\uE8E4";

        public const string IconMatTrendingDown = "\uE8E3";

        public const string IconMatTravelExplore = "\uE2DB";

        public const string IconMatTranslate = "\uE8E2";

        public const string IconMatTransitEnterexit = "\uE579";

        public const string IconMatTransgender = "\uE58D";

        public const string IconMatTransform = "\uE428";

        public const string IconMatTransferWithinAStation = "\uE572";

        public const string IconMatTram = "\uE571";

        public const string IconMatTrain = "\uE570";

        public const string IconMatTraffic = "\uE565";

        public const string IconMatTrackChanges = "\uE8E1";

        public const string IconMatToys = "\uE332";

        public const string IconMatTour = "\uEF75";

        public const string IconMatTouchApp = "\uE913";

        public const string IconMatTornado = "\uE199";

        public const string IconMatTopic = "\uF1C8";

        public const string IconMatTonality = "\uE427";

        public const string IconMatToll = "\uE8E0";

        public const string IconMatToken = "\uEA25";

        public const string IconMatToggleOn = "\uE9F6";

        public const string IconMatToggleOff = "\uE9F5";

        public const string IconMatToday = "\uE8DF";

        public const string IconMatToc = "\uE8DE";

        public const string IconMatTitle = "\uE264";

        public const string IconMatTireRepair = "\uEBC8";

        public const string IconMatTipsAndUpdates = "\uE79A";

        public const string IconMatTimerOff = "\uE426";

        public const string IconMatTimer3Select = "\uF07B";

        public const string IconMatTimer3 = "\uE424";

        /// <summary>
        /// Same code point as IconFaCart.
        /// </summary>
        public const string IconMatTimer10Select = "\uF07A";

        public const string IconMatTimer10 = "\uE423";

        public const string IconMatTimer = "\uE425";

        public const string IconMatTimeline = "\uE922";

        public const string IconMatTimelapse = "\uE422";

        public const string IconMatTimeToLeave = "\uE62C";

        public const string IconMatTiktok = "\uEA7E";

        public const string IconMatThunderstorm = "\uEBDB";

        public const string IconMatThumbsUpDown = "\uE8DD";

        public const string IconMatThumbUpOffAlt = "\uE9F3";

        public const string IconMatThumbUpAlt = "\uE817";

        public const string IconMatThumbUp = "\uE8DC";

        public const string IconMatThumbDownOffAlt = "\uE9F2";

        public const string IconMatThumbDownAlt = "\uE816";

        public const string IconMatThumbDown = "\uE8DB";

        public const string IconMatThermostatAuto = "\uF077";

        public const string IconMatThermostat = "\uF076";

        public const string IconMatTheaters = "\uE8DA";

        public const string IconMatTheaterComedy = "\uEA66";

        public const string IconMatTexture = "\uE421";

        public const string IconMatTextsms = "\uE0D8";

        public const string IconMatTextSnippet = "\uF1C6";

        public const string IconMatTextRotationNone = "\uE93F";

        public const string IconMatTextRotationDown = "\uE93E";

        public const string IconMatTextRotationAngleup = "\uE93D";

        public const string IconMatTextRotationAngledown = "\uE93C";

        public const string IconMatTextRotateVertical = "\uE93B";

        public const string IconMatTextRotateUp = "\uE93A";

        public const string IconMatTextIncrease = "\uEAE2";

        public const string IconMatTextFormat = "\uE165";

        public const string IconMatTextFields = "\uE262";

        public const string IconMatTextDecrease = "\uEADD";

        public const string IconMatTerrain = "\uE564";

        public const string IconMatTerminal = "\uEB8E";

        public const string IconMatTempleHindu = "\uEAAF";

        public const string IconMatTempleBuddhist = "\uEAB3";

        public const string IconMatTelegram = "\uEA6B";

        public const string IconMatTaxiAlert = "\uEF74";

        public const string IconMatTaskAlt = "\uE2E6";

        public const string IconMatTask = "\uF075";

        public const string IconMatTapas = "\uF1E9";

        public const string IconMatTapAndPlay = "\uE62B";

        public const string IconMatTakeoutDining = "\uEA74";

        public const string IconMatTagFaces = "\uE420";

        public const string IconMatTag = "\uE9EF";

        public const string IconMatTabletMac = "\uE331";

        public const string IconMatTabletAndroid = "\uE330";

        public const string IconMatTablet = "\uE32F";

        public const string IconMatTableView = "\uF1BE";

        public const string IconMatTableRows = "\uF101";

        public const string IconMatTableRestaurant = "\uEAC6";

        public const string IconMatTableChart = "\uE265";

        public const string IconMatTableBar = "\uEAD2";

        public const string IconMatTabUnselected = "\uE8D9";

        public const string IconMatTab = "\uE8D8";

        /// <summary>
        /// Opens the U group. The V group starts right after IconMatUTurnLeft.
        /// </summary>
        public const string IconMatUsbOff = "\uE4FA";

        public const string IconMatUsb = "\uE1E0";

        public const string IconMatUploadFile = "\uE9FC";

        public const string IconMatUpload = "\uF09B";

        public const string IconMatUpgrade = "\uF0FB";

        public const string IconMatUpdateDisabled = "\uE075";

        public const string IconMatUpdate = "\uE923";

        public const string IconMatUpcoming = "\uF07E";

        public const string IconMatUnsubscribe = "\uE0EB";

        public const string IconMatUnpublished = "\uF236";

        public const string IconMatUnfoldMore = "\uE5D7";

        public const string IconMatUnfoldLess = "\uE5D6";

        public const string IconMatUndo = "\uE166";

        public const string IconMatUnarchive = "\uE169";

        public const string IconMatUmbrella = "\uF1AD";

        public const string IconMatUTurnRight = "\uEBA2";

        public const string IconMatUTurnLeft = "\uEBA1";

        public const string IconMatVrpano = "\uF082";

        public const string IconMatVpnLock = "\uE62F";

        public const string IconMatVpnKeyOff = "\uEB7A";

        public const string IconMatVpnKey = "\uE0DA";

        public const string IconMatVolunteerActivism = "\uEA70";

        public const string IconMatVolumeUp = "\uE050";

        public const string IconMatVolumeOff = "\uE04F";

        public const string IconMatVolumeMute = "\uE04E";

        public const string IconMatVolumeDownAlt = "\uE79C";

        public const string IconMatVolumeDown = "\uE04D";

        public const string IconMatVolcano = "\uEBDA";

        public const string IconMatVoicemail = "\uE0D9";

        public const string IconMatVoiceOverOff = "\uE94A";

        public const string IconMatVoiceChat = "\uE62E";

        public const string IconMatVisibilityOff = "\uE8F5";

        public const string IconMatVisibility = "\uE8F4";

        public const string IconMatVilla = "\uE586";

        public const string IconMatVignette = "\uE435";

        public const string IconMatViewWeek = "\uE8F3";

        public const string IconMatViewTimeline = "\uEB85";

        public const string IconMatViewStream = "\uE8F2";

        public const string IconMatViewSidebar = "\uF114";

        public const string IconMatViewQuilt = "\uE8F1";

        public const string IconMatViewModule = "\uE8F0";

        public const string IconMatViewList = "\uE8EF";

        public const string IconMatViewKanban = "\uEB7F";

        public const string IconMatViewInAr = "\uE9FE";

        public const string IconMatViewHeadline = "\uE8EE";

        public const string IconMatViewDay = "\uE8ED";

        public const string IconMatViewCozy = "\uEB75";

        public const string IconMatViewCompactAlt = "\uEB74";

        public const string IconMatViewCompact = "\uE42B";

        public const string IconMatViewComfyAlt = "\uEB73";

        /// <summary>
        /// IconMatViewComfy and IconMatViewComfortable are the same string.
        /// </summary>
        public const string IconMatViewComfy = "\uE42A";

        public const string IconMatViewComfortable = "\uE42A";

        public const string IconMatViewColumn = "\uE8EC";

        public const string IconMatViewCarousel = "\uE8EB";

        public const string IconMatViewArray = "\uE8EA";

        public const string IconMatViewAgenda = "\uE8E9";

        public const string IconMatVideogameAssetOff = "\uE500";

        public const string IconMatVideogameAsset = "\uE338";

        public const string IconMatVideocamOff = "\uE04C";

        public const string IconMatVideocam = "\uE04B";

        public const string IconMatVideoStable = "\uF081";

        public const string IconMatVideoSettings = "\uEA75";

        /// <summary>
        /// Equal to IconMatVideoCollection.
        /// </summary>
        public const string IconMatVideoLibrary = "\uE04A";

        public const string IconMatVideoLabel = "\uE071";

        public const string IconMatVideoFile = "\uEB87";

        public const string IconMatVideoCollection = "\uE04A";

        public const string IconMatVideoCameraFront = "\uF080";

        public const string IconMatVideoCameraBack = "\uF07F";

        public const string IconMatVideoCall = "\uE070";

        public const string IconMatVibration = "\uE62D";

        public const string IconMatVerticalSplit = "\uE949";

        public const string IconMatVerticalShadesClosed = "\uEC0D";

        public const string IconMatVerticalShades = "\uEC0E";

        public const string IconMatVerticalDistribute = "\uE076";

        public const string IconMatVerticalAlignTop = "\uE25A";

        public const string IconMatVerticalAlignCenter = "\uE259";

        public const string IconMatVerticalAlignBottom = "\uE258";

        public const string IconMatVerifiedUser = "\uE8E8";

        public const string IconMatVerified = "\uEF76";

        public const string IconMatVapingRooms = "\uEBCF";

        public const string IconMatVapeFree = "\uEBC6";

        public const string IconMatVaccines = "\uE138";

        /// <summary>
        /// Opens the W group of the Mat block.
        /// </summary>
        public const string IconMatWysiwyg = "\uF1C3";

        public const string IconMatWrongLocation = "\uEF78";

        public const string IconMatWrapText = "\uE25B";

        public const string IconMatWorkspacesOutline = "\uEA0F";

        public const string IconMatWorkspacesFilled = "\uEA0D";

        public const string IconMatWorkspaces = "\uE1A0";

        public const string IconMatWorkspacePremium = "\uE7AF";

        public const string IconMatWorkOutline = "\uE943";

        public const string IconMatWorkOff = "\uE942";

        public const string IconMatWorkHistory = "\uEC09";

        public const string IconMatWork = "\uE8F9";

        public const string IconMatWordpress = "\uEA9F";

        public const string IconMatWooCommerce = "\uEA6D";

        public const string IconMatWoman = "\uE13E";

        public const string IconMatWineBar = "\uF1E8";

        public const string IconMatWindow = "\uF088";

        public const string IconMatWindPower = "\uEC0C";

        public const string IconMatWifiTetheringOff = "\uF087";

        public const string IconMatWifiTetheringErrorRounded = "\uF086";

        public const string IconMatWifiTetheringError = "\uEAD9";

        public const string IconMatWifiTethering = "\uE1E2";

        public const string IconMatWifiProtectedSetup = "\uF0FC";

        public const string IconMatWifiPassword = "\uEB6B";

        public const string IconMatWifiOff = "\uE648";

        public const string IconMatWifiLock = "\uE1E1";

        public const string IconMatWifiFind = "\uEB31";

        public const string IconMatWifiChannel = "\uEB6A";

        public const string IconMatWifiCalling3 = "\uF085";

        public const string IconMatWifiCalling = "\uEF77";

        public const string IconMatWifi2Bar = "\uE4D9";

        public const string IconMatWifi1Bar = "\uE4CA";

        public const string IconMatWifi = "\uE63E";

        /// <summary>
        /// Same code point as IconMatNowWidgets.
        /// </summary>
        public const string IconMatWidgets = "\uE1BD";

        public const string IconMatWhereToVote = "\uE177";

        public const string IconMatWheelchairPickup = "\uF1AB";

        public const string IconMatWhatshot = "\uE80E";

        public const string IconMatWhatsapp = "\uEA9C";

        public const string IconMatWest = "\uF1E6";

        public const string IconMatWeekend = "\uE16B";

        public const string IconMatWechat = "\uEA81";

        public const string IconMatWebhook = "\uEB92";

        public const string IconMatWebStories = "\uE595";

        public const string IconMatWebAssetOff = "\uE4F7";

        public const string IconMatWebAsset = "\uE069";

        public const string IconMatWeb = "\uE051";

        public const string IconMatWc = "\uE63D";

        public const string IconMatWbTwilight = "\uE1C6";

        public const string IconMatWbTwighlight = "\uEA02";

        public const string IconMatWbSunny = "\uE430";

        public const string IconMatWbShade = "\uEA01";

        public const string IconMatWbIridescent = "\uE436";

        public const string IconMatWbIncandescent = "\uE42E";

        public const string IconMatWbCloudy = "\uE42D";

        public const string IconMatWbAuto = "\uE42C";

        public const string IconMatWavingHand = "\uE766";

        public const string IconMatWaves = "\uE176";

        public const string IconMatWaterfallChart = "\uEA00";

        public const string IconMatWaterDrop = "\uE798";

        public const string IconMatWaterDamage = "\uF203";

        public const string IconMatWater = "\uF084";

        public const string IconMatWatchOff = "\uEAE3";

        public const string IconMatWatchLater = "\uE924";

        public const string IconMatWatch = "\uE334";

        public const string IconMatWash = "\uF1B1";

        public const string IconMatWarningAmber = "\uF083";

        public const string IconMatWarning = "\uE002";

        public const string IconMatWarehouse = "\uEBB8";

        /// <summary>
        /// Equal to IconMatNowWallpaper.
        /// </summary>
        public const string IconMatWallpaper = "\uE1BC";

        /// <summary>
        /// These three Wallet names repeat the values of IconMatCardTravel, IconMatCardMembership
        /// and IconMatCardGiftcard.
        /// </summary>
        public const string IconMatWalletTravel = "\uE8F8";

        public const string IconMatWalletMembership = "\uE8F7";

        public const string IconMatWalletGiftcard = "\uE8F6";

        /// <summary>
        /// The Y group has a single entry, and the Z group follows.
        /// </summary>
        public const string IconMatYoutubeSearchedFor = "\uE8FA";

        public const string IconMatYard = "\uF089";

        public const string IconMatZoomOutMap = "\uE56B";

        /// <summary>
        /// Shares its value with IconSKickbike.
        /// </summary>
        public const string IconMatZoomOut = "\uE900";

        public const string IconMatZoomInMap = "\uEB2D";

        /// <summary>
        /// Last constant in the class. Adding entries after it keeps the Z group together.
        /// </summary>
        public const string IconMatZoomIn = "\uE8FF";
    }
}

/*
 * Reads a binary geoid grid file: it checks the framing characters, decodes the fixed-layout
 * header and scans every height to find the range, while a toolbar progress bar advances and the
 * window keeps pumping messages. The decoded Header then feeds PictureGeodataTranslator, which
 * caches per-pixel scales for a control and converts between pixels and grid coordinates across
 * the ±π longitude seam. It also feeds ColorScale, which maps a height in that range to a color
 * index. Polyline loads coastline points from an embedded resource and converts fixed-point
 * degrees to radians. Header supplies the degree, minute and second text formatting, and Program
 * sets the UI culture before any form is built, so resource strings, including enum display names,
 * follow it.
 */
namespace Geoids.Properties {
    /// <summary>
    /// Classe de paramètres typée avec prise en charge de la gestion des événements pour les classes de paramètre.
    ///</summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the single instance so that access from several threads is
        /// serialized; Default always hands back this same wrapped object.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Meters")]
        public global::Geoids.LinearUnit LinearUnit {
            get {
                return ((global::Geoids.LinearUnit)(this["LinearUnit"]));
            }
            set {
                this["LinearUnit"] = value;
            }
        }
    }
}
namespace Geoids {

    /// <summary>
    /// Converts between pixel positions in a control and grid coordinates, using per-pixel scales
    /// derived from the header bounds and the control size. The scales are cached, so ComputeScales
    /// must run again whenever the control is resized or replaced.
    /// </summary>
    public class PictureGeodataTranslator {
        /// <summary>
        /// Held by reference, so later changes to its bounds reach the conversions only after the
        /// next ComputeScales.
        /// </summary>
        private Geoids.Header geodataHeader;

        private System.Windows.Forms.Control picture;

        /// <summary>
        /// Latitude span per pixel row, or zero while the control has no height.
        /// </summary>
        private double verticalScale;

        /// <summary>
        /// Longitude span per pixel column, measured across the seam when the east bound is below
        /// the west bound, or zero while the control has no width.
        /// </summary>
        private double horizontalScale;

        public PictureGeodataTranslator(Geoids.Header geodataHeader, System.Windows.Forms.Control picture) {
            this.geodataHeader = geodataHeader;
            this.picture = picture;
            this.ComputeScales();
        }

        public System.Windows.Forms.Control Picture {
            get {
                return this.picture;
            }
            // Replacing the control leaves the cached scales untouched until ComputeScales runs.
            set {
                this.picture = value;
            }
        }

        /// <summary>
        /// Takes a point relative to the control's own top-left corner. Longitude grows east from
        /// WestLong and latitude falls south from NorthLat, then longitude is folded into the range
        /// from -π inclusive to π exclusive. Example: WestLong 3.0, horizontal scale 0.01 and X 20
        /// give 3.2, which is at least π and becomes about -3.083.
        /// </summary>
        public Geoids.GeoPoint PictureCoordinateToGeodataCoordinate(System.Drawing.Point picturePoint) {
            Geoids.GeoPoint geoCoordinate = new Geoids.GeoPoint(this.geodataHeader.WestLong + (this.horizontalScale * picturePoint.X), (this.geodataHeader.NorthLat - (this.verticalScale * picturePoint.Y)));
            if ((geoCoordinate.Long >= System.Math.PI)) {
                geoCoordinate.Long = (geoCoordinate.Long - 2 * System.Math.PI);
            }
            else {
                if ((geoCoordinate.Long < -1 * System.Math.PI)) {
                    geoCoordinate.Long = (geoCoordinate.Long + 2 * System.Math.PI);
                }
            }
            return geoCoordinate;
        }

        public System.Drawing.Point GeodataCoordinateToPictureCoordinate(Geoids.GeoPoint geoCoordinate) {
            System.Drawing.Point picturePoint;
            // For a grid without a seam, or for any positive longitude, X is measured from the
            // west edge. The control's Left and Top are added, so the result is in the parent's
            // coordinates rather than the control-relative ones that
            // PictureCoordinateToGeodataCoordinate takes.
            if ((geoCoordinate.Long > 0) 
                        || (this.geodataHeader.WestLong < this.geodataHeader.EastLong)) {
                picturePoint = new System.Drawing.Point(((int)(((geoCoordinate.Long - this.geodataHeader.WestLong) 
                                / this.horizontalScale) + picture.Left)), ((int)(((this.geodataHeader.NorthLat - geoCoordinate.Lat) / this.verticalScale) + picture.Top)));
            }
            else {
                // When the grid crosses the seam, negative longitudes lie east of it and are
                // measured back from the east edge against the control's Right. Example: EastLong
                // -3.0, scale 0.01, Right 400 and longitude -3.05 give -5 + 400 = 395. A longitude
                // of exactly zero in such a grid yields Point.Empty.
                if ((geoCoordinate.Long < 0)) {
                    picturePoint = new System.Drawing.Point(((int)(((geoCoordinate.Long - this.geodataHeader.EastLong) / this.horizontalScale) + this.Picture.Right)), ((int)(((this.geodataHeader.NorthLat - geoCoordinate.Lat) / this.verticalScale) + this.Picture.Top)));
                }
                else {
                    picturePoint = System.Drawing.Point.Empty;
                }
            }
            return picturePoint;
        }

        /// <summary>
        /// Both conversion methods read only the cached scales, which is why this must run again
        /// after a resize. Example: NorthLat 0.9, SouthLat 0.7 and a 200-pixel-high control give a
        /// vertical scale of 0.001 per pixel.
        /// </summary>
        public void ComputeScales() {
            if ((picture.Height != 0)) {
                this.verticalScale = ((this.geodataHeader.NorthLat - this.geodataHeader.SouthLat) / ((double)(picture.Height)));
            }
            else {
                this.verticalScale = 0;
            }
            if ((picture.Width != 0)) {
                // An east bound below the west bound means the grid wraps past the ±π seam, so 2π
                // is added to the span. Example: WestLong 3.0 and EastLong -3.0 give -6.0 + 6.283,
                // about 0.283, which is then divided by the width.
                if ((this.geodataHeader.EastLong < this.geodataHeader.WestLong)) {
                    this.horizontalScale = (System.Math.Abs(((this.geodataHeader.EastLong - this.geodataHeader.WestLong) + 2 * System.Math.PI)) / ((double)(picture.Width)));
                }
                else {
                    this.horizontalScale = (System.Math.Abs((this.geodataHeader.EastLong - this.geodataHeader.WestLong)) / ((double)(picture.Width)));
                }
            }
            else {
                this.horizontalScale = 0;
            }
        }
    }
    
    /// <summary>
    /// Gestion des fichiers de type Geo93 ou Geo2004
    /// </summary>
    public class GeoFile : CommonStream {
        
        /// <summary>
        /// Sets FileType to GEO. FileName must be assigned before OpenFile, which opens the file by
        /// that path.
        /// </summary>
        public GeoFile() {
            this.FileType = TypeOfFile.GEO;
        }

        /// <summary>
        /// Récupère le fichier complet dans une structure et charge la liste des hauteurs
        /// </summary>
        /// <param name="progressbar">
        /// Progress bar visible au chargement du fichier
        ///</param>
        /// <exception cref="Exception">Erreur lors de l'ouverture du fichier</exception>
        public override System.Collections.Generic.List<int> OpenFile(System.Windows.Forms.ToolStripProgressBar progressbar) {
            // Opens FileName, decodes the header, scans all heights and checks the closing
            // character, in that order, because the reader only moves forward and each step starts
            // where the last one stopped. The results land in Header, including MinHeight and
            // MaxHeight, and the method itself returns null. The reader and stream are closed in
            // finally on every path.
            System.IO.FileStream fileStreamData = null;
            System.IO.BinaryReader buffReader = null;
            
            try {
                try {
                    // Any failure to open the file, whatever its cause, is reported with the
                    // AlreadyOpen resource message.
                    fileStreamData = new System.IO.FileStream(this.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                }
                catch {
                    throw new System.Exception(Geoids.Properties.Resources.AlreadyOpen);
                }

                buffReader = new System.IO.BinaryReader(fileStreamData, System.Text.Encoding.Default);

                this.ReadHeader(buffReader);

                this.ReadListHeight(progressbar, buffReader);
                
                // Lecture fin de données
                if ((buffReader.ReadChar() != Geoids.Header.Etb)) {
                    // The character right after the last height must be Etb; anything else there,
                    // including further data, is rejected.
                    throw new System.Exception(Geoids.Properties.Resources.WrongFormat);
                }
                return null;
            }
            catch (System.Exception e) {           
                // Les fonctions précedentes ont déjà généré un message
                if ((e.Message != string.Empty)) {
                    // Every exception from the steps above is rethrown as a plain Exception
                    // carrying the same message. This covers WrongFormat, AlreadyOpen and reader
                    // errors such as the stream ending early. Only an empty message falls through
                    // to WrongFormat.
                    throw new System.Exception(e.Message);
                }
                throw new System.Exception(Geoids.Properties.Resources.WrongFormat);
            }
            
            finally {
                
                // Destruction des objets et fermeture des fichiers
                if ((buffReader != null)) {
                    buffReader.Close();
                }
                if ((fileStreamData != null)) {
                    fileStreamData.Close();
                }
            }       
        }

        /// <summary>
        /// Scans every height once without keeping them and tracks the largest and smallest values
        /// in the header. Min and max start at the opposite int extremes, so if every value is
        /// CGNSSGeoidBadHeight they stay at int.MinValue and int.MaxValue.
        /// </summary>
        private void ReadListHeight(System.Windows.Forms.ToolStripProgressBar progressbar, System.IO.BinaryReader fileReader) {
            int nbrValue;
            this.Header.MaxHeight = int.MinValue;
            this.Header.MinHeight = int.MaxValue;
            
            // Ajustement de la barre de progression
            progressbar.Maximum = int.MaxValue;
            // The increment is the bar maximum divided by three times the point count, so this
            // scan fills about a third of the bar. Example: 100 by 200 points gives int.MaxValue /
            // 60000 = 35791 per point. A zero point count makes this integer division throw, and
            // OpenFile then rethrows that message.
            this.ScaleIncrementProgressbar = progressbar.Maximum / (this.Header.NbPointLat * this.Header.NbPointLong * 3);
            this.ValueProgress = 0;
            
            // Lecture des données
            for (int i = 0; (i 
                        < (this.Header.NbPointLat * this.Header.NbPointLong)); i++) {
                // Heights are read as little-endian 32-bit integers in file order; a file that
                // ends early makes ReadInt32 throw.
                nbrValue = fileReader.ReadInt32();
                // The bar and the message loop are refreshed only when i is a multiple of 1000.
                // DoEvents therefore barely slows the scan, yet the window can still repaint and
                // respond.
                if ((System.Math.IEEERemainder(i, 1000) == 0)) {
                    progressbar.Value = ((int)(this.ValueProgress));
                    System.Windows.Forms.Application.DoEvents();
                }
                // Cells holding the CGNSSGeoidBadHeight marker are left out of the range but still
                // advance the progress.
                if ((nbrValue != CGNSSGeoidBadHeight)) {
                    if ((nbrValue > this.Header.MaxHeight)) {
                        this.Header.MaxHeight = nbrValue;
                    }
                    if ((nbrValue < this.Header.MinHeight)) {
                        this.Header.MinHeight = nbrValue;
                    }
                }
                this.ValueProgress = (this.ValueProgress + this.ScaleIncrementProgressbar);
            }
        }

        /// <summary>
        /// Récupère la entête et le met dans une structure
        /// </summary>
        /// <param name="fileReader">
        /// Lecteur spécifie pour le fichier
        ///</param>
        /// <exception cref="Exception">Erreur lors de lecture du fichier</exception>
        private void ReadHeader(System.IO.BinaryReader fileReader) {
            // Decodes the fixed header layout in file order. It reads three check characters, a
            // 9-character name, a 49-character description and an 18-character date. Then come
            // south and north latitudes as doubles, the latitude point count as a short, west and
            // east longitudes as doubles, and the longitude point count, Nmode and Reserved2 as
            // shorts. The order of the reads is the layout, so no read may be moved or dropped.
            char[] buffer;
            int i;
            System.IO.FileInfo fileInfo = new System.IO.FileInfo(this.FileName);
            // Size in whole kilobytes by integer division, so a 5000-byte file shows as 4.
            this.Header.FileSize = (fileInfo.Length / 1024).ToString();
            
            // Lecture des informations d'entête.
            if ((fileReader.ReadChar() != Geoids.Header.Stb)  
                        || (fileReader.ReadChar() != Geoids.Header.IdFile)
                        || (fileReader.ReadChar() != 0x0)) { // 0x0 valeur du champ non défini
                // The first three characters must be Stb, IdFile and zero. Because || stops at the
                // first mismatch, the later characters are not read once one check fails, and the
                // exception is thrown either way.
                throw new System.Exception(Geoids.Properties.Resources.WrongFormat);
            }

            //Lecture du nom du Geoid
            // Characters are appended to whatever NomGeoid already holds, with a null start
            // counting as empty, so decoding into a Header that already has a name extends it. At
            // the end of the stream ReadChars returns fewer than 9 characters, and the indexing
            // then throws.
            buffer = fileReader.ReadChars(9);
            for (i = 0; (i < 9); i++) {
                this.Header.NomGeoid = (this.Header.NomGeoid + buffer[i]);
            }
                
            //Lecture du commentaire
            buffer = fileReader.ReadChars(49);
            for (i = 0; (i < 49); i++) {
                // Null characters padding the description are dropped, while the name and date
                // keep theirs.
                if ((buffer[i] != 0)) {
                    this.Header.Description = (this.Header.Description + buffer[i]);
                }
            }
                
            //Lecture de la date
            buffer = fileReader.ReadChars(18);
            for (i = 0; (i < 18); i++) {
                this.Header.Date = (this.Header.Date + buffer[i]);
            }
                
            this.Header.SouthLat = fileReader.ReadDouble();
            this.Header.NorthLat = fileReader.ReadDouble();
            this.Header.NbPointLat = fileReader.ReadInt16();
            this.Header.WestLong = fileReader.ReadDouble();
            this.Header.EastLong = fileReader.ReadDouble();
            this.Header.NbPointLong = fileReader.ReadInt16();
            this.Header.Nmode = fileReader.ReadInt16();
            this.Header.Reserved2 = fileReader.ReadInt16();
            // The steps come from the bounds just read, cast to float, so they carry float
            // precision rather than the full double values.
            this.Header.LatStep = Geoids.Header.CalculLatStep(((float)(this.Header.SouthLat)), ((float)(this.Header.NorthLat)), this.Header.NbPointLat);            
            this.Header.LongStep = Geoids.Header.CalculLongStep(((float)(this.Header.WestLong)), ((float)(this.Header.EastLong)), this.Header.NbPointLong);
        }
    }

    /// <summary>
    /// This is a typre converter for enums that also supports globalization
    /// </summary>
    public class EnumConverterEx<T> : System.ComponentModel.EnumConverter {
        /// <summary>
        /// Maps each enum value to its display text. ConvertFrom searches it by text and ConvertTo
        /// looks it up by value.
        /// </summary>
        public System.Collections.Generic.Dictionary<T, string> enumValues = new System.Collections.Generic.Dictionary<T, string>();
        
        public EnumConverterEx(System.Type enumType) 
                : base(enumType) {
        }
        
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
            if (value is string) {
                // Text is matched exactly and case-sensitively. If two values share a text, the
                // first one met while enumerating the dictionary wins. Unknown text returns null
                // instead of going to the base converter.
                if (enumValues.ContainsValue(((string)(value)))) {
                    foreach (System.Collections.Generic.KeyValuePair<T, string> item in enumValues) {
                        if (item.Value == ((string)(value))) {
                            return item.Key;
                        }
                    }
                }
                return null;
            }
            // Non-string sources, such as numbers, go to the base enum conversion.
            return base.ConvertFrom(context, culture, value);
        }
        
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType) {
            if ((destinationType == typeof(string) 
                        && (value is T))) {
                // A value with no entry makes the indexer throw KeyNotFoundException.
                return enumValues[((T)(value))];
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
    
    public class GlobalizedEnumConverter<T> : EnumConverterEx<T>
    {
        public GlobalizedEnumConverter(System.Type enumType) 
                : base(enumType) {
            // Entries come from the values of T whatever enumType is; enumType goes only to the
            // base converter. Each text is the resource string named after the value's identifier,
            // and GetString returns null when no such resource exists, so that value then converts
            // to null. An enum with two names for one value makes Add throw, since GetValues lists
            // that value twice.
            this.enumValues.Clear();
            foreach (T value in System.Enum.GetValues(typeof(T))) {
                this.enumValues.Add(value, Properties.Resources.ResourceManager.GetString(value.ToString()));
            }
        }
    }

    /// <summary>
    /// Holds the coastline points and a table of integers, both read from the embedded World94
    /// resource. The arrays are sized to that resource's counts.
    /// </summary>
    public class Polyline {
        public const int MaxPoint = 31490;
        
        public const int MaxPoly = 269;
        
        public const int WM94DEG2UNIT = 100000;
        
        /// <summary>
        /// Holds MaxPoly values in its first 269 slots; the last slot is never written and stays
        /// zero.
        /// </summary>
        private int[] tablePoly = new int[270];
        
        private CoordXY[] tablePts = new CoordXY[MaxPoint];
        
        /// <summary>
        /// Loading happens in the constructor, so malformed resource data surfaces as an exception
        /// from new Polyline().
        /// </summary>
        public Polyline() {
            try {
                this.OpenAllCoast();
            }
            catch (System.Exception e) {
                throw e;
            }
        }
        
        public CoordXY[] Pts {
            get {
                return this.tablePts;
            }
            set {
                this.tablePts = value;
            }
        }
        
        public int[] TablePoly {
            get {
                return this.tablePoly;
            }
            set {
                this.tablePoly = value;
            }
        }
        
        private void OpenAllCoast() {
            System.IO.BinaryReader buffReader = null;
            
            try {
                // The resource holds MaxPoint pairs of little-endian 32-bit integers, latitude
                // then longitude, followed by MaxPoly integers. Any read failure, such as the data
                // ending early, becomes the WrongFormat exception.
                System.IO.MemoryStream mstm = new System.IO.MemoryStream(Geoids.Properties.Resources.World94);                
                buffReader = new System.IO.BinaryReader(mstm);                
                {
                    int lat;
                    int lon;
                    for (int i = 0; (i < MaxPoint); i++) {
                        lat = buffReader.ReadInt32();
                        lon = buffReader.ReadInt32();
                        // Latitude goes to X and longitude to Y of CoordXY, both converted to
                        // radians.
                        this.tablePts[i] = new CoordXY(this.ConvertToRadians(lat), this.ConvertToRadians(lon));
                    }
                    for (int j = 0; (j < MaxPoly); j++) {
                        this.tablePoly[j] = buffReader.ReadInt32();
                    }
                }
            }
            catch {
                throw new System.Exception(Geoids.Properties.Resources.WrongFormat);
            }
            finally {
                if ((buffReader != null)) {
                    buffReader.Close();
                }
            }
        }
        
        /// <summary>
        /// Divides by WM94DEG2UNIT (100000), then by 57.295779513082323, which is
        /// 180/π, turning stored units into radians. Example: 4500000 becomes 45 and then about
        /// 0.7854.
        /// </summary>
        private double ConvertToRadians(double value) {
            value = (value / WM94DEG2UNIT);
            value = (value / 57.295779513082323);
            return value;
        }
        
        public class CoordXY {
            private double coordinateX;
            
            private double coordinateY;
            
            public CoordXY(double pX, double pY) {
                this.coordinateX = pX;
                this.coordinateY = pY;
            }
            
            public double X {
                get {
                    return this.coordinateX;
                }
                set {
                    this.coordinateX = value;
                }
            }
            
            public double Y {
                get {
                    return this.coordinateY;
                }
                set {
                    this.coordinateY = value;
                }
            }
        }
    }
        
    /// <summary>
    /// Holds the bounds and file size shown for a selection. Setters store values as given, while
    /// getters round to DisplayNbDecimal places.
    /// </summary>
    public class Selection {
        
        /// <summary>
        /// Précision pour les décimales
        /// </summary>
        const int DisplayNbDecimal = 5;
        
        /// <summary>
        /// Longitude coté Ouest
        /// </summary>
        private double westLong;
        
        /// <summary>
        /// Latitude coté nord
        /// </summary>
        private double northLat;
        
        /// <summary>
        /// Longitude coté Est
        /// </summary>
        private double eastLong;
        
        /// <summary>
        /// Latitude coté Sud
        /// </summary>
        private double southLat;
        
        /// <summary>
        /// Taille du fichier en kilo octets
        /// </summary>
        private string size;
        
        /// <summary>
        /// Propriété FileSize
        /// </summary>
        public string FileSize {
            get {
                return this.size;
            }
            set {
                this.size = value;
            }
        }
        
        /// <summary>
        /// Propriété WestLongitude
        /// </summary>
        public double WestLongitude {
            get {
                // Rounding happens on every read, so 0.1234567 set here reads back as 0.12346
                // while the stored value keeps full precision.
                return System.Math.Round(this.westLong, DisplayNbDecimal);
            }
            set {
                this.westLong = value;
            }
        }
        
        /// <summary>
        ///  Propriété EastLongitude
        /// </summary>
        public double EastLongitude {
            get {
                return System.Math.Round(this.eastLong, DisplayNbDecimal);
            }
            set {
                this.eastLong = value;
            }
        }
        
        /// <summary>
        /// Propriété SouthLatitude
        /// </summary>
        public double SouthLatitude {
            get {
                return System.Math.Round(this.southLat, DisplayNbDecimal);
            }
            set {
                this.southLat = value;
            }
        }
        
        /// <summary>
        /// Propriété NorthLatitude
        /// </summary>
        public double NorthLatitude {
            get {
                return System.Math.Round(this.northLat, DisplayNbDecimal);
            }
            set {
                this.northLat = value;
            }
        }        
    }
    
    /// <summary>
    /// Renvoi la couleur associer a une valeur
    /// </summary>
    public class ColorScale {
        /// <summary>
        /// Slope and intercept of the line that maps minValue to index 0 and maxValue to 1270.
        /// </summary>
        private float slope;
        private float coordOrigin;
        
        /// <summary>
        /// Example: min -50 and max 77 give slope 10 and origin 500, so height 0 maps to index 500
        /// and 77 to 1270. Equal min and max fall back to slope 1270, so each unit above min moves
        /// a full span.
        /// </summary>
        public ColorScale(float minValue, float maxValue) {
            if ((maxValue - minValue) != 0) {
                this.slope = (ColorMap.NBCOLORS / (maxValue - minValue));
            }
            else {
                this.slope = ColorMap.NBCOLORS;
            }
            coordOrigin = -(this.slope * minValue);
        }
        
        public System.Drawing.Color GetColorForValue(float value) {
            // The cast truncates toward zero, and indexes at or above 1270 are held at 1269, so
            // maxValue itself takes the last color.
            int index = ((int)(((this.slope * value) + this.coordOrigin)));
            if ((index >= ColorMap.NBCOLORS)) {
                index = ColorMap.NBCOLORS - 1;
            }
            return ColorMap.GetColor(index);
        }
        
        /// <summary>
        /// Uses only its arguments, not the scale's state. It splits the range into five steps and
        /// truncates, so 0 to 127 gives 25.
        /// </summary>
        public int ScalePitch(float minValue, float maxValue) {
            return ((int)((maxValue - minValue) / 5));
        }
    }

    /// <summary>
    /// ClassHeader qui contient toutes l'entête d'un fichier geoid
    /// </summary>
    public class Header {
        /// <summary>
        /// Représente la valeur par défaut du champ réservé 2 de l'entête
        /// </summary>
        public const int Reserved2Default = 3;
        
        /// <summary>
        /// Représente la valeur par défaut du champ Nmode de l'entête
        /// </summary>
        public const int NmodeDefault = 4;
        
        /// <summary>
        /// Numéro de version à 0 pour la wm2004 et wm93
        /// </summary>
        public const char NumVersion = '\x0000';
        
        /// <summary>
        /// Indétifiant du fichier
        /// </summary>
        public const char IdFile = 'g';
        
        /// <summary>
        /// Caractère de début de données doit être égale à 0x01
        /// </summary>
        public const char Stb = '\x0001';
        
        /// <summary>
        /// Caractère de fin de données doit être égale à 0x04
        /// </summary>
        public const char Etb = '\x0004';
        
        public const int DisplayDecimal = 3;
        
        public const int DisplayMinDecimal = 2;
        
        public const int DisplaySecDecimal = 4;
        /// <summary>
        /// Commentaire sur les données
        /// </summary>
        private string description;
        
        /// <summary>
        /// Longitude coté Ouest
        /// </summary>        
        private double westLong;
        
        /// <summary>
        /// Longitude coté Est
        /// </summary>
        private double eastLong;
        
        /// <summary>
        /// Latitude coté nord
        /// </summary>
        private double northLat;
        
        /// <summary>
        /// Latitude coté Sud
        /// </summary>
        private double southLat;
        
        /// <summary>
        /// Nombre de point sur une ligne de longitude
        /// </summary>
        private short numbPointLat;
        
        /// <summary>
        /// Nombre de point sur une ligne de latitude
        /// </summary>
        private short numbPointLong;
        
        /// <summary>
        /// Taille du fichier en kilo octets
        /// </summary>
        private string fileSize;
        
        /// <summary>
        /// Point le plus haut d'altitude du fichier en mètres
        /// </summary>
        private int maxHeight;
        
        /// <summary>
        /// Point le plus bas d'altitude du fichier en mètres
        /// </summary>
        private int minHeight;
        
        /// <summary>
        /// Date de création des données
        /// </summary>
        private string date;
        
        /// <summary>
        /// Constante détectable si c'est du geo 2004 ou 93
        /// </summary>
        private short nmode;
        
        /// <summary>
        /// Champs rserved qui doit être à 3
        /// </summary>
        private short reserved2;
        
        /// <summary>
        /// 8 caractéres du geoid
        /// </summary>
        private string nomGeoid;
        
        /// <summary>
        /// Valeur de séparation entre deux points sur une ligne de latitude en degré décimaux.
        /// </summary>
        private double latStep;
        
        /// <summary>
        /// Valeur de séparation entre deux points sur une ligne de latitude en degré décimaux.
        /// </summary>
        private double longStep;
        
        /// <summary>
        /// Start and end of the displayed window in grid points; MaximizeArea sets them to cover
        /// the whole grid.
        /// </summary>
        private int pointStartLong;
        
        private int pointEndLong;
        
        private int pointStartLat;
        
        private int pointEndLat;
        
        public string NomGeoid {
            get {
                return this.nomGeoid;
            }
            set {
                this.nomGeoid = value;
            }
        }
        
        public short Reserved2 {
            get {
                return this.reserved2;
            }
            set {
                this.reserved2 = value;
            }
        }
        
        public short Nmode {
            get {
                return this.nmode;
            }
            set {
                this.nmode = value;
            }
        }
        
        public string Date {
            get {
                return this.date;
            }
            set {
                this.date = value;
            }
        }
        
        public int MaxHeight {
            get {
                return this.maxHeight;
            }
            set {
                this.maxHeight = value;
            }
        }
        
        public int MinHeight {
            get {
                return this.minHeight;
            }
            set {
                this.minHeight = value;
            }
        }
        
        public string Description {
            get {
                return this.description;
            }
            set {
                this.description = value;
            }
        }
        
        public double WestLong {
            get {
                return this.westLong;
            }
            set {
                this.westLong = value;
            }
        }
        
        public double EastLong {
            get {
                return this.eastLong;
            }
            set {
                this.eastLong = value;
            }
        }
        
        public double NorthLat {
            get {
                return this.northLat;
            }
            set {
                this.northLat = value;
            }
        }
        
        public double SouthLat {
            get {
                return this.southLat;
            }
            set {
                this.southLat = value;
            }
        }
        
        public short NbPointLat {
            get {
                return this.numbPointLat;
            }
            set {
                this.numbPointLat = value;
            }
        }
        
        public short NbPointLong {
            get {
                return this.numbPointLong;
            }
            set {
                this.numbPointLong = value;
            }
        }
        
        public string FileSize {
            get {
                return this.fileSize;
            }
            set {
                this.fileSize = value;
            }
        }
        
        public double LatStep {
            get {
                return this.latStep;
            }
            set {
                this.latStep = value;
            }
        }
        
        public double LongStep {
            get {
                return this.longStep;
            }
            set {
                this.longStep = value;
            }
        }
        
        public int PointStartLong {
            get {
                return this.pointStartLong;
            }
            set {
                this.pointStartLong = value;
            }
        }
        
        public int PointEndLong {
            get {
                return this.pointEndLong;
            }
            set {
                this.pointEndLong = value;
            }
        }
        
        public int PointStartLat {
            get {
                return this.pointStartLat;
            }
            set {
                this.pointStartLat = value;
            }
        }
        
        public int PointEndLat {
            get {
                return this.pointEndLat;
            }
            set {
                this.pointEndLat = value;
            }
        }
        
        /// <summary>
        /// Calcul le pas entre deux lignes de lontitude
        /// </summary>
        /// <param name="southlat">Latitude cote sud</param>
        /// <param name="northlat">Latitude côté nord</param>
        /// <param name="numbPoint">Nombre de points par ligne de latitude</param>
        /// <returns>Pas entre deux lignes de latitude</returns>
        public static double CalculLatStep(float southlat, float northlat, int numbPoint) {
            // Both bounds are floats and the divisor is an int, so the division is done in float.
            // A single point gives a zero divisor, which yields infinity or NaN rather than an
            // exception. Example: south 0.7, north 0.9 and 101 points give about 0.002.
            return ((northlat - southlat) 
                        / (numbPoint - 1));
        }
        
        /// <summary>
        /// Calcul le pas entre deux lignes de longitudes
        /// </summary>
        /// <param name="westlong">Longitude coté ouest</param>
        /// <param name="eastlong">Longitude coté est</param>
        /// <param name="numbPoint">Nombre de points par ligne de longitudes</param>
        /// <returns>Pas entre deux lignes de longitudes</returns>
        public static double CalculLongStep(float westlong, float eastlong, int numbPoint) {
            // The step is west minus east, so it is negative for an ordinary grid: west -0.1, east
            // 0.1 and 21 points give -0.01. When west exceeds east, the grid crosses the seam and
            // 2π is added to east before subtracting.
            double value;
            if (westlong > eastlong) {
                value = ((westlong - (2 * System.Math.PI + eastlong)) / (numbPoint - 1));
            }
            else {
                value = ((westlong - eastlong) / (numbPoint - 1));
            }
            return value;
        }
        
        /// <summary>
        /// Format Nombre avec précision décimale
        /// </summary>
        /// <param name="integer">
        /// Nombre entier
        /// </param>
        /// <param name="intDeci">
        /// Nombre de chiffre après virgule
        /// </param>
        /// <returns>
        /// Retourne la chaine de format 0.000
        /// </returns>
        public static string FormatDeci(string integer, int intDeci) {
            // Builds a .NET custom numeric format: a base of "00" with 2 decimals gives "00.00",
            // and with zero decimals the base is returned unchanged.
            string decimalString = integer;
            if ((intDeci == 0)) {
                return integer;
            }
            decimalString = (decimalString + ".");
            for (int i = 0; (i < intDeci); i++) {
                decimalString = (decimalString + "0");
            }
            return decimalString;
        }

        /// <summary>
        /// Converti en format Degrés minutes avec précision décimale.
        /// </summary>
        /// <param name="doAngle">
        /// Angle à convertir en degrés décimaux
        /// </param>
        /// <param name="intDeci">
        /// Nombre de chiffre après virgule
        /// </param>
        /// <returns>
        /// Retourne la chaine avec format DD° MM'
        /// </returns>
        public static string FormatDMDeci(double doAngle, int intDeci) {
            string retour;
            // Troncature et valeur absolue sur les minutes
            int degree = ((int)(System.Math.Truncate(doAngle)));
            // Degrees are truncated toward zero and minutes are taken as an absolute value, so
            // the degree part carries the sign, or the minutes when there is no whole degree.
            // Example: 45.5 with 2 decimals gives 45 and 30, printed as 45° 30.00'.
            double min = System.Math.Abs((60 * (doAngle - degree)));
            
            // Arrondi des minutes
            min = System.Math.Round(min, intDeci);
            
            // Rounding can push the minutes to 60. With 10.99999 and 2 decimals, 59.9994 rounds to
            // 60.00, which becomes 0 minutes and one more degree away from zero.
            if ((min >= 60)) {
                min = (min - 60);
                degree += (doAngle < 0) ? -1 : 1;
            }
            // With no whole degrees, only minutes are printed, without the degree sign or leading
            // zero: 0.25 with 1 decimal gives 15.0', and -0.25 gives -15.0'.
            if ((degree == 0)) {
                retour = ((doAngle < 0) ? "-" : "") + (min.ToString(Header.FormatDeci("##0", intDeci)) + "\'");
            }
            else {
                retour = (degree.ToString() + ("° " 
                            + (min.ToString(Header.FormatDeci("00", intDeci)) + "\'")));
            }
            return retour;
        }

        /// <summary>
        /// Converti en format Degrés minutes secondes avec précision décimale.
        /// </summary>
        /// <param name="doAngle">
        /// Angle à convertir en degrés décimaux
        /// </param>
        /// <param name="intDeci">
        /// Nombre de chiffre après virgule
        /// </param>
        /// <returns>
        /// Retourne la chaine avec format DD° MM' SS.00"
        /// </returns>
        public static string FormatDMSDeci(double doAngle, int intDeci) {
            // Degrees truncate toward zero, minutes and seconds are absolute, and only the seconds
            // are rounded; minutes print truncated to a whole number. Example: 12.5125 with 2
            // decimals gives 12 degrees, 30.75 minutes and 45.00 seconds, printed as 12° 30'
            // 45.00".
            string retour;
            int degree;
            string DegreeFormat = "#0";

            degree = ((int)(System.Math.Truncate(doAngle)));

            // Valeur absolue sur les minutes et secondes
            double min = System.Math.Abs((60 * (doAngle - degree)));

            double sec = System.Math.Abs((60 * (min - System.Math.Truncate(min))));
            
            // Arrondi des secondes
            sec = System.Math.Round(sec, intDeci);
            // Carries run from seconds to minutes to degrees, because rounding the seconds to 60
            // can in turn bring the minutes to 60. The degree then moves away from zero in the
            // angle's own direction.
            if ((sec >= 60)) {
                sec = (sec - 60);
                min = (min + 1);
            }
            if ((min >= 60)) {
                min = (min - 60);
                if ((doAngle >= 0)) {
                    degree = (degree + 1);
                }
                else {
                    degree = (degree - 1);
                }
            }
            // Angles between -1 and 0 truncate to 0 degrees, which would lose the sign, so the
            // format prefixes a literal minus: -0.5 gives -0° 30' 00.00".
            if (((doAngle < 0) 
                        && (doAngle > -1))) {
                DegreeFormat = "-#0";
            }
            retour = ((degree.ToString(DegreeFormat) + ("° " 
                            + (System.Math.Truncate(min).ToString("00") + ("\' " 
                            + (sec.ToString(Header.FormatDeci("00", intDeci)) + "\""))))));
            return retour;
        }
        
  
        /// <summary>
        /// Sert a maximiser la zone d'affichage. ex : afficher 2 x zoom plus d'info;
        ///</summary>
        public void MaximizeArea()
        {
            // Sets the window to the full grid, from point 0 up to each point count.
            this.PointStartLong = 0;
            this.PointEndLong = this.NbPointLong;
            this.PointStartLat = 0;
            this.PointEndLat = this.NbPointLat;
        }
    }

    public static class Program {
        [System.STAThread]
        public static void Main() {
            // The UI culture is set from the current culture's name before the main form is
            // created, so resource lookups, including enum display texts, use the regional
            // language.
            string RegionName = System.Threading.Thread.CurrentThread.CurrentCulture.Name;

            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(RegionName);

            //Lecture des paramètres sauvegardés
            GeneralSettings.LoadDefaults();

            // Visual styles and text rendering must be configured before the first window is
            // created.
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            // Run blocks until the main form closes, so the settings saved after it include
            // whatever changed while the form was open.
            System.Windows.Forms.Application.Run(new MainForm());

            // Sauvegarde des paramètres généraux
            GeneralSettings.SaveDefaults();

        }
    }
}

/*
 * Holds one channel's display, sampling, statistics and calibration settings as a bindable object,
 * and moves them between instances and XML files. The constructor creates the calibration,
 * analysis, GV analysis and axis sub-parameters and re-raises their change notifications as this
 * object's own. Load(Template) copies another instance in memory. The static Save and Load pair
 * write and read a "Root" document in which only one of the two analysis blocks is written. After
 * reading, the document's version attribute is passed to CompatibilityResolver.
 */
using System;
using System.Linq;
using static Drameza.CalculationModule.FrequencyWeightProcess;
using static Drameza.CalculationModule.IntegralDifferentialFilter;
using Microsoft.Practices.Prism.ViewModel;
using System.ComponentModel;
using System.Xml.Linq;
using VenusCore.Gears.Parameters.Resolver;
using System.Xml.XPath;
using VenusCore.Gears.ModeManager;

namespace VenusCore.Gears.Parameters
{
    /// <summary>
	/// パラメータの基底となっています。
	/// </summary>
    public class Template : NotificationObject, ITemplate
	{
		/// <summary>
		/// Assigned only in the constructor, so the relay handler attached there stays on this
		/// instance.
		/// </summary>
		public ICalibrationParameter Calibration {get;private set;}
		public IAnalysisParameter Analysis {get;set;}
		public IGvAnalysisParameter GvAnalysis {get;set;}
		/// <summary>
		/// Set only by Load(Template), so it is null until that runs; it also gets null if this
		/// object is not a Parameter, because `as` yields null.
		/// </summary>
		public AnalysisOrGvAnalyisParameter AnalysisOrGvAnalysis {get;set;}
		public IAxisParameter Axis {get;set;}

		protected int no;
		public int No{get{return no;}set{if(no != value){no = value; RaisePropertyChanged(()=>No);}}}

		protected int displaySize;
		public int DisplaySize
		{
			get
			{
				return displaySize;
			}

			set
			{
				if(displaySize != value)
				{
					displaySize = value;
					RaisePropertyChanged(()=>DisplaySize);
				}
			}
		}
        private string graphName;

        public string GraphName
        {
            get { return graphName; }
            set
            {
                // Unlike the other properties, this raises a change even when the new value equals
                // the old one.
                graphName = value; 
                RaisePropertyChanged(()=>GraphName);
            }
        }

		private int samplingRate;
		public int SamplingRate
		{
			get
			{
				// Falls back to the GV rate when its own field is 0, and GvSamplingRate mirrors
				// this. Example: samplingRate 0 and gvSamplingRate 1000 make both properties
				// return 1000; both fields 0 give 0.
				return samplingRate != 0 ? samplingRate : gvSamplingRate;
			}

			protected set
			{
				if(samplingRate != value)
				{
					samplingRate = value;
					RaisePropertyChanged(()=>SamplingRate);
				}
			}
		}

		private int gvSamplingRate;
		public int GvSamplingRate
		{
			get
			{
				return gvSamplingRate != 0 ? gvSamplingRate : samplingRate;
			}

			protected set
			{
				if(gvSamplingRate != value)
				{
					gvSamplingRate = value;
					RaisePropertyChanged(()=>GvSamplingRate);
				}
			}
		}

		private DisplayType displayType;
		public DisplayType DisplayType
		{
			get
			{
				return displayType;
			}

			set
			{
				if(displayType != value)
				{
					displayType = value;
					RaisePropertyChanged(()=>DisplayType);
				}
			}
		}

		private FrequencyWeighting statsFrequencyWeighting;
		public FrequencyWeighting StatsFrequencyWeighting
		{
			get {return statsFrequencyWeighting;}
			set
            {
                if (statsFrequencyWeighting != value)
                {
                    statsFrequencyWeighting = value;
                    RaisePropertyChanged(() => StatsFrequencyWeighting);
                }
            }
		}

		private IntegralDifferential? statsIntegralDifferential;
		public IntegralDifferential? StatsIntegralDifferential
		{
			get { return statsIntegralDifferential; }
			set 
            {
                if(statsIntegralDifferential != value)
                {
                    statsIntegralDifferential = value;
                    RaisePropertyChanged(()=>StatsIntegralDifferential);
                }
            }
        }

        private ICalibration calibrationValue;
		public ICalibration CalibrationValue
		{
			get { return calibrationValue; }
            set
            {
                if (calibrationValue != value)
                {
                    calibrationValue = value;
                    RaisePropertyChanged(() => CalibrationValue);
                }
            }
		}

		public bool UseCalibrationInfo{get;set;}

        public string Version { get; set; }

		public Template()
		{
			GraphName = string.Empty;
			Calibration = new CalibrationParameter();
			Analysis = new AnalysisParameter();
			GvAnalysis = new GvAnalysisParameter();
			Axis = new AxisParameter(Analysis);
            CalibrationValue = new Calibration(false);
			UseCalibrationInfo = true;

			// Subscribers see the sub-parameters' property names as if this object raised them.
			// Only the instances created here are subscribed; an object later assigned to
			// Analysis, GvAnalysis or Axis is not relayed.
			Calibration.PropertyChanged   += Relay_PropertyChanged;
			Analysis.PropertyChanged      += Relay_PropertyChanged;
			GvAnalysis.PropertyChanged    += Relay_PropertyChanged;
			Axis.PropertyChanged          += Relay_PropertyChanged;
		}

		void Relay_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			RaisePropertyChanged(e.PropertyName);
		}

		/// <summary>
		/// 初期化、基本的にはデバイスからのリード時、パラメータファイルのロード時
		/// にのみ発行される
		/// </summary>
		public void Load(Template source,bool loadCalibration = true)
		{
			No = source.No;
			DisplaySize = source.DisplaySize;
			GraphName = source.GraphName;
			// Writes the backing fields directly, so no change is raised for these three. The raw
			// fields are copied rather than the fallback values the getters return.
			samplingRate = source.samplingRate;
			gvSamplingRate = source.gvSamplingRate;
			displayType = source.displayType;
			StatsFrequencyWeighting = source.StatsFrequencyWeighting;
			StatsIntegralDifferential = source.StatsIntegralDifferential;

			// With loadCalibration false, the current Calibration sub-parameter is kept unchanged.
			if(loadCalibration)
			{
				Calibration.Load(source.Calibration);
			}
			
			Analysis.SilentLoad(source.Analysis);
			GvAnalysis.SilentLoad(source.GvAnalysis);
			// Built after both analysis blocks are loaded.
			AnalysisOrGvAnalysis = new AnalysisOrGvAnalyisParameter(this as Parameter);
			Axis.Load(source.Axis);

			// Replaced only when the source uses calibration info and its value is not empty;
			// otherwise the current CalibrationValue is kept.
			if(source.UseCalibrationInfo && !source.CalibrationValue.IsEmpty)
			{
				CalibrationValue = VenusCore.Gears.Parameters.Calibration.New(source.CalibrationValue);
			}
		}

		public static void Save(string path, Template self)
		{
			var xml = GetSaveXml(self);
			// FileMode.Create overwrites any existing file at the path.
			using(var str = new System.IO.FileStream(path, System.IO.FileMode.Create))
			{
				xml.Save(str);
			}
		}

		public static void Load(string path, Template self)
		{
			using(var str = new System.IO.FileStream(path, System.IO.FileMode.Open))
			{
				var xml = XDocument.Load(str);
				SetLoadXml(self, xml);
			    // Read through the getter, so a zero SamplingRate field with a GV rate of 10 also
			    // takes this branch.
			    if (self.SamplingRate == 10)
			    {
			        self.CalibrationValue = VenusCore.Gears.Parameters.Calibration.NewNotEmpty(self.CalibrationValue);
			    }
			}
		}
		protected static XDocument GetSaveXml(Template self)
		{
			object analysisOrGvAnalysis;
		    // The current mode is consulted on every save and only affects which analysis block is
		    // written.
		    IAS70Mode mode = ModeManager.ModeManager.New().CurrentMode;
            // Writes the GV block when GV analysis is enabled, or when the graph name is empty and
            // the mode disables analysis; otherwise it writes the Analysis block. Example: GV
            // disabled, GraphName "" and EnableAnalysis false give the GV block. GraphName must be
            // non-null here; the constructor starts it as empty.
            if (self.GvAnalysis.IsEnabled || (self.GraphName.Length == 0 && !mode.EnableAnalysis))
            {
				analysisOrGvAnalysis = self.GvAnalysis.ToXElement();
			}
			else
			{
                analysisOrGvAnalysis = self.Analysis.ToXElement();
			}

			// SamplingRate is written through its getter, so the fallback rate is stored.
			// SetLoadXml reads no No or VoltPerBit element back.
			var doc = new XDocument
			(new XElement("Root",
                new XElement("No", self.No),
                new XElement("DisplaySize",self.DisplaySize),
                new XElement("GraphName", self.GraphName),
                new XElement("SamplingRate", self.SamplingRate),
                new XElement("DisplayType", self.DisplayType),
                new XElement("CalibrationValue",
                    new XElement("DBRef", self.CalibrationValue.DBRef),
                    new XElement("Unit", self.CalibrationValue.Unit),
                    new XElement("ValuePerBit", self.CalibrationValue.ValuePerBit),
                    new XElement("ValuePerVolt", self.CalibrationValue.ValuePerVolt),
                    new XElement("OffsetVolt", self.CalibrationValue.OffsetVolt),
                    new XElement("VoltPerBit", self.CalibrationValue.VoltPerBit),
                    new XElement("OffsetValue", self.CalibrationValue.OffsetValue),
                    new XElement("Bit", self.CalibrationValue.Bit)
                ),
                new XElement("StatsFrequencyWeighting", self.StatsFrequencyWeighting),
                new XElement("StatsIntegralDifferential", self.StatsIntegralDifferential),
				self.Calibration.ToXElement(),
				analysisOrGvAnalysis,
                self.Axis.ToXElement()));
			// SetLoadXml reads this attribute into Version and passes it to the resolver.
			doc.Root.SetAttributeValue("version", "2.0.0.0");
			return doc;
		}

		protected static void SetLoadXml(Template self, XDocument xml)
		{
			// XPathSelectElement returns null for a missing element, so any absent element here
			// throws when its Value is read.
			self.DisplaySize = int.Parse(xml.XPathSelectElement("//Root/DisplaySize").Value);
			self.GraphName =xml.XPathSelectElement("//Root/GraphName").Value;
			// Its protected setter is reachable here because this is the same class.
			self.SamplingRate = int.Parse(xml.XPathSelectElement("//Root/SamplingRate").Value);
			self.DisplayType = xml.XPathSelectElement("//Root/DisplayType").Value.EnumParse<DisplayType>();

            // Values are written into the existing CalibrationValue object in place rather than
            // into a new one.
            self.CalibrationValue.DBRef = xml.XPathSelectElement("//Root/CalibrationValue/DBRef").Value.ParseDouble();
            self.CalibrationValue.Unit =xml.XPathSelectElement("//Root/CalibrationValue/Unit").Value;
            self.CalibrationValue.ValuePerBit =xml.XPathSelectElement("//Root/CalibrationValue/ValuePerBit").Value.ParseDouble();
            self.CalibrationValue.ValuePerVolt =xml.XPathSelectElement("//Root/CalibrationValue/ValuePerVolt").Value.ParseDouble();
            self.CalibrationValue.OffsetVolt =xml.XPathSelectElement("//Root/CalibrationValue/OffsetVolt").Value.ParseDouble();
            self.CalibrationValue.OffsetValue =xml.XPathSelectElement("//Root/CalibrationValue/OffsetValue").Value.ParseDouble();
            self.calibrationValue.Bit =int.Parse(xml.XPathSelectElement("//Root/CalibrationValue/Bit").Value);
			self.StatsFrequencyWeighting = xml.XPathSelectElement("//Root/StatsFrequencyWeighting").Value.EnumParse<FrequencyWeighting>();
			// A null value is saved as an empty element, so this read goes through NullableParse
			// instead of EnumParse alone.
			self.StatsIntegralDifferential = xml.XPathSelectElement("//Root/StatsIntegralDifferential").Value.NullableParse<IntegralDifferential>(x=>x.EnumParse<IntegralDifferential>());
			
			// Each sub-parameter reads its own section from the whole document.
			self.Calibration.Load(xml);
			self.Analysis.Load(xml);
			self.GvAnalysis.Load(xml);
            self.Axis.Load(xml);
			// A document without a version attribute gives an empty Version.
			self.Version = xml.Root.Attribute("version").ToMaybe().Select(a => a.Value).Return(string.Empty);
            // Runs last, so the resolver sees every loaded value together with the version.
            CompatibilityResolver.ResolveLoadXML(self, self.Version);
		}
    }
}

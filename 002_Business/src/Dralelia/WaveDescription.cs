/*
 * Turns wave input (sea bed level, period T, height H, angle θ), the front water level and the
 * wall top into pressure values, their levels, and two piecewise linear diagrams of distributed
 * loads. The three-argument constructor stores the inputs and runs CalculateWaveLoadDiagrams at
 * once. The parameterless constructor leaves the inputs unset and serves CopyFrom, which copies
 * only results.
 */
namespace Business.Dralelia
{
	using Business.Dralelia.Interface;
	using Business.Shared.Interface;
	using Common;
	using Common.Enums;
	using System;
	using System.Collections.Generic;

	public class WaveDescription: IWaveDescription
	{
		/// <summary>
		/// These fields are set only by the three-argument constructor. CalculateWaveLoadDiagrams
		/// reads them, so it can only run on instances built that way.
		/// </summary>
		private readonly IWaveLoads _waveload;
		private readonly double _zwFront;
		private readonly double _zTopWall;

		public IWaveDescription CopyFrom()
		{
			// Load lists are copied element by element with ConvertAll; a null list stays null.
			return new WaveDescription
			{
				D = D,
				L = L,
				Delta0 = Delta0,
				ValidResults = ValidResults,
				Alpha = Alpha,
				P1 = P1,
				P2 = P2,
				P3 = P3,
				FrontNullPresureLevel = FrontNullPresureLevel,
				BackNullPresureLevel = BackNullPresureLevel,
				P1Level = P1Level,
				P2Level = P2Level,
				P3Level = P3Level,
				OutgoingWaveLoads = OutgoingWaveLoads?.ConvertAll(x => x.CopyFrom()),
				IncomingWaveLoads = IncomingWaveLoads?.ConvertAll(x => x.CopyFrom())
			};
		}

		public WaveDescription()
		{
		}

		public WaveDescription(IWaveLoads waveLoads, double zwFront, double zTopWall)
		{
			_waveload = waveLoads;
			_zwFront = zwFront;
			_zTopWall = zTopWall;
			CalculateWaveLoadDiagrams();
		}

		public List<IDistributedLoads> OutgoingWaveLoads {get; set;}
		public List<IDistributedLoads> IncomingWaveLoads { get; set; }

		/// <summary>
		/// Order matters because each step reads properties set by earlier ones: L needs D, Delta0
		/// needs Hs and L, and P1 needs Alpha and P2.
		/// </summary>
		public void CalculateWaveLoadDiagrams()
		{		
			D = CalcualteD();
			L = CalculateL();
			Hs = CalculateHs();
			Delta0 = CalculateDelta0();
			ValidResults = AreTheseResultsValids();
			Alpha = CalculateAlpha();
			P2 = CalculateP2();
			P1 = CalculateP1();
			P3 = CalculateP3();
			FrontNullPresureLevel = CalculateFrontNullPressureLevel();
			BackNullPresureLevel = CalculateBackNullPressureLevel();
			P1Level = CalculateP1Level();
			P2Level = CalculateP2Level();
			P3Level = CalculateP3Level();
			IncomingWaveLoads = GenerateIncomingWaveLoads();
			OutgoingWaveLoads = GenerateOutgoingWaveLoads();
		}

		public double D { get; set; }

		private double CalcualteD()
		{
			return _zwFront - _waveload.ZSeaBed;
		}

		public double L { get; set; }

		private double CalculateL()
		{
			// Wavelength from period T and depth D: the deep-water length g·T²/(2π) scaled by the
			// square root of tanh(4π²D/(g·T²)). L tends to g·T²/(2π) as D grows.
			return (Constants.G * Math.Pow(_waveload.T, 2.0) / (2.0 * System.Math.PI) * Math.Sqrt(Math.Tanh(4.0 * Math.Pow(System.Math.PI, 2.0) * D / (Math.Pow(_waveload.T, 2.0) * Constants.G))));    
		}

		public double Hs { get; set; }

		private double CalculateHs()
		{
			return D;
		}

		public double Delta0 { get; set; }

		private double CalculateDelta0()
		{
			// Delta0 = π·H²/L divided by tanh(2π·Hs/L). It shifts the null pressure levels and
			// enters P1 and P3.
			return System.Math.PI * Math.Pow(_waveload.H, 2.0) / Math.Tanh(2.0 * System.Math.PI * Hs / L) / L;
		}

		public bool ValidResults { get; set; }

		private bool AreTheseResultsValids()
		{
			// The results are valid when H + Delta0 stays below the freeboard zTopWall − zwFront.
			// Example: a freeboard of 5 − 2 = 3, with H 2 and Delta0 0.5, gives 2.5 < 3, which is
			// valid. The diagrams are built either way.
			return _waveload.H + Delta0 < _zTopWall - _zwFront;
		}

		public double Alpha { get; set; }

		private double CalculateAlpha()
		{
			// θ is in degrees: 0 gives 1, 90 gives 0.5 and 180 gives 0.
			return 0.5 * (1 + Math.Cos(_waveload.Theta / 180.0 * System.Math.PI));
		}

		public double P2 { get; set; }

		private double CalculateP2()
		{
			// Pressures are rounded to two decimals, and P1 uses this rounded P2.
			return Math.Round(Alpha * 10.0 * _waveload.H / Math.Cosh(2.0 * System.Math.PI * Hs / L), 2);
		}

		public double P1 { get; set; }

		private double CalculateP1()
		{
			return Math.Round(Alpha * (P2 + 10.0 * Hs) * (_waveload.H + Delta0) / (_waveload.H + Delta0 + Hs), 2);
		}

		public double P3 { get; set; }

		private double CalculateP3()
		{
			return Math.Round(Alpha * 10.0 * (_waveload.H - Delta0), 2);
		}

		public double FrontNullPresureLevel { get; set; }

		private double CalculateFrontNullPressureLevel()
		{
			return Math.Round(_zwFront + Alpha * (Delta0 + _waveload.H), 2);
		}

		public double P1Level { get; set; }

		private double CalculateP1Level()
		{
			return _zwFront;
		}

		public double P2Level { get; set; }

		private double CalculateP2Level()
		{
			return _waveload.ZSeaBed;
		}

		public double BackNullPresureLevel { get; set; }

		private double CalculateBackNullPressureLevel()
		{
			return _zwFront;
		}

		public double P3Level { get; set; }

		private double CalculateP3Level()
		{
			return Math.Round(_zwFront + Alpha * (Delta0 - _waveload.H), 2);
		}

		/// <summary>
		/// Two segments: 0 at the front null level rising to P1 at zwFront, then P1 to P2 at the
		/// sea bed.
		/// </summary>
		private List<IDistributedLoads> GenerateIncomingWaveLoads()
		{
			IDistributedLoads part1 = new DistributedLoads
			{
				Number = 1,
				Q1 = 0.0,
				Q2 = P1,
				Alpha = 0.0,
				Z = FrontNullPresureLevel,
				Z2 = P1Level,
				Type = SoilLoadsType.Variable
			};

			IDistributedLoads part2 = new DistributedLoads
			{
				Number = 2,
				Q1 = P1,
				Q2 = P2,
				Alpha = 0.0,
				Z = P1Level,
				Z2 = P2Level,
				Type = SoilLoadsType.Variable
			};
			return new List<IDistributedLoads>
			{
				part1,
				part2
			};
		}

		/// <summary>
		/// Two segments: 0 at zwFront to P3 at P3Level, then P3 to P2 at the sea bed.
		/// </summary>
		private List<IDistributedLoads> GenerateOutgoingWaveLoads()
		{
			IDistributedLoads part1 = new DistributedLoads
			{
				Number = 1,
				Q1 = 0.0,
				Q2 = P3,
				Alpha = 0.0,
				Z = BackNullPresureLevel,
				Z2 = P3Level,
				Type = SoilLoadsType.Variable
			};
			IDistributedLoads part2 = new DistributedLoads
			{
				Number = 2,
				Q1 = P3,
				Q2 = P2,
				Alpha = 0.0,
				Z = P3Level,
				Z2 = P2Level,
				Type = SoilLoadsType.Variable
			};
			return new List<IDistributedLoads>
			{
				part1,
				part2
			};
		}
	}
}

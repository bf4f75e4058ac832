/*
 * Maps the drawing options of an IDraleliaDrawingCutOption onto the attributes of a single XML
 * element and back. ReadXml pulls five doubles and a long run of boolean flags from the given
 * XElement into the inherited Item. WriteXml emits the same set through an XmlWriter, using the
 * same ConstantesXML key for each property on both sides. Both methods dereference Item without a
 * check. The two lists are kept in the same order and grouping, so a property added to one needs
 * its twin in the other, or it will not survive a save and reload.
 */
using System.Xml.Linq;
using Business.Dralelia.Interface;
using Business.Shared.Interface;

namespace Providers.File.XML.Dralelia
{
	/// <summary>
	/// Attribute-only serializer: it neither reads nor writes child elements, so the whole option
	/// set sits on one element whose name and position are chosen by the caller.
	/// </summary>
	public class DraleliaDrawingOptionXMLSerializer: ExportXML<IDraleliaDrawingCutOption>
	{
		/// <summary>
		/// Every assignment goes through an attribute helper with a second argument, false for the
		/// flags and double.NaN for the five numeric settings. These are the only values this
		/// method itself supplies for each property, so any change to them belongs here.
		/// </summary>
		public override void ReadXml(XElement reader)
		{
			// A null element is rejected with a bare XmlException before Item is touched, so no
			// property is assigned from a missing node; the project serializer returns quietly on
			// null instead.
			if (reader == null)
				throw new System.Xml.XmlException();

			// The order of reads has no effect, since attribute order is not significant in XML;
			// it only mirrors WriteXml so the two methods can be compared block by block.
			Item.IsOrthonormal = reader.BoolAttributeValue(ConstantesXML.IsOrthonormal, false);

			// The numeric settings take double.NaN as second argument, unlike the flags. NaN
			// compares unequal to everything, itself included, so code that tests these values
			// with == cannot detect it and needs double.IsNaN.
			Item.FontEnlargement = reader.DoubleAttributeValue(ConstantesXML.FontEnlargement, double.NaN);
			Item.LoadsWallRatio = reader.DoubleAttributeValue(ConstantesXML.LoadsWallRatio, double.NaN);
			Item.LoadsSoilRatio = reader.DoubleAttributeValue(ConstantesXML.LoadsSoilRatio, double.NaN);
			Item.LoadsHydraulicRatio = reader.DoubleAttributeValue(ConstantesXML.LoadsHydraulicRatio, double.NaN);
			Item.ArrowGap = reader.DoubleAttributeValue(ConstantesXML.ArrowGap, double.NaN);

			// Sheet pile flags are a main switch followed by four detail switches. Each is read on
			// its own, and nothing here ties DrawSheetPileName or the Z flags to DrawSheetPile, so
			// a file may hold detail flags set while the main one is off.
			Item.DrawSheetPile = reader.BoolAttributeValue(ConstantesXML.DrawSheetPile, false);
			Item.DrawSheetPileName = reader.BoolAttributeValue(ConstantesXML.DrawSheetPileName, false);
			Item.DrawSheetPileZTop = reader.BoolAttributeValue(ConstantesXML.DrawSheetPileZTop, false);
			Item.DrawSheetPileZBottom = reader.BoolAttributeValue(ConstantesXML.DrawSheetPileZBottom, false);
			Item.DrawSheetPileLambda = reader.BoolAttributeValue(ConstantesXML.DrawSheetPileLambda, false);

			// The seven anchor flags follow the same one-attribute-per-property pattern. Adding
			// one means a new ConstantesXML key, a line here and a matching line in WriteXml.
			Item.DrawAnchor = reader.BoolAttributeValue(ConstantesXML.DrawAnchor, false);
			Item.DrawAnchorZHeadWall = reader.BoolAttributeValue(ConstantesXML.DrawAnchorZHeadWall, false);
			Item.DrawAnchorZAnchorWall = reader.BoolAttributeValue(ConstantesXML.DrawAnchorZAnchorWall, false);
			Item.DrawAnchorAlpha = reader.BoolAttributeValue(ConstantesXML.DrawAnchorAlpha, false);
			Item.DrawAnchorLFree = reader.BoolAttributeValue(ConstantesXML.DrawAnchorLFree, false);
			Item.DrawAnchorLEmbedded = reader.BoolAttributeValue(ConstantesXML.DrawAnchorLEmbedded, false);
			Item.DrawAnchorFed = reader.BoolAttributeValue(ConstantesXML.DrawAnchorFed, false);

			// Natural ground level flags echo the value names used by
			// NaturalGroundLevelXMLSerializer (Z0, Z1, Beta, A, B, DeltaA), but each is read
			// through its own DrawNGL-prefixed constant.
			Item.DrawNGL = reader.BoolAttributeValue(ConstantesXML.DrawNGL, false);
			Item.DrawNGLZ0 = reader.BoolAttributeValue(ConstantesXML.DrawNGLZ0, false);
			Item.DrawNGLZ1 = reader.BoolAttributeValue(ConstantesXML.DrawNGLZ1, false);
			Item.DrawNGLBeta = reader.BoolAttributeValue(ConstantesXML.DrawNGLBeta, false);
			Item.DrawNGLA = reader.BoolAttributeValue(ConstantesXML.DrawNGLA, false);
			Item.DrawNGLB = reader.BoolAttributeValue(ConstantesXML.DrawNGLB, false);
			Item.DrawNGLDeltaA = reader.BoolAttributeValue(ConstantesXML.DrawNGLDeltaA, false);

			// Soil flags: the main DrawSoil switch and five detail switches, each read
			// independently of the others.
			Item.DrawSoil = reader.BoolAttributeValue(ConstantesXML.DrawSoil, false);
			Item.DrawSoilName = reader.BoolAttributeValue(ConstantesXML.DrawSoilName, false);
			Item.DrawSoilZ = reader.BoolAttributeValue(ConstantesXML.DrawSoilZ, false);
			Item.DrawSoilC = reader.BoolAttributeValue(ConstantesXML.DrawSoilC, false);
			Item.DrawSoilPhi = reader.BoolAttributeValue(ConstantesXML.DrawSoilPhi, false);
			Item.DrawSoilGamma = reader.BoolAttributeValue(ConstantesXML.DrawSoilGamma, false);

			// DrawSoilGammaPrime stands apart from the soil block but is read the same way.
			// WriteXml keeps it in the same spot.
			Item.DrawSoilGammaPrime = reader.BoolAttributeValue(ConstantesXML.DrawSoilGammaPrime, false);

			// Hydraulic condition flags: DrawHydraulicConditions plus one for Zw and one each for
			// the pressure Z and U values.
			Item.DrawHydraulicConditions = reader.BoolAttributeValue(ConstantesXML.DrawHydraulicConditions, false);
			Item.DrawHydraulicConditionsZw = reader.BoolAttributeValue(ConstantesXML.DrawHydraulicConditionsZw, false);
			Item.DrawHydraulicConditionsPressureZ = reader.BoolAttributeValue(ConstantesXML.DrawHydraulicConditionsPressureZ, false);
			Item.DrawHydraulicConditionsPressureU = reader.BoolAttributeValue(ConstantesXML.DrawHydraulicConditionsPressureU, false);

			// Caquot load flags: a main switch with Z and Q detail flags.
			Item.DrawCaquotLoads = reader.BoolAttributeValue(ConstantesXML.DrawCaquotLoads, false);
			Item.DrawCaquotLoadsZ = reader.BoolAttributeValue(ConstantesXML.DrawCaquotLoadsZ, false);
			Item.DrawCaquotLoadsQ = reader.BoolAttributeValue(ConstantesXML.DrawCaquotLoadsQ, false);

			// Boussinesq load flags: a main switch with four detail flags, Z, A, L and Q.
			Item.DrawBoussinesqLoads = reader.BoolAttributeValue(ConstantesXML.DrawBoussinesqLoads, false);
			Item.DrawBoussinesqLoadsZ = reader.BoolAttributeValue(ConstantesXML.DrawBoussinesqLoadsZ, false);
			Item.DrawBoussinesqLoadsA = reader.BoolAttributeValue(ConstantesXML.DrawBoussinesqLoadsA, false);
			Item.DrawBoussinesqLoadsL = reader.BoolAttributeValue(ConstantesXML.DrawBoussinesqLoadsL, false);
			Item.DrawBoussinesqLoadsQ = reader.BoolAttributeValue(ConstantesXML.DrawBoussinesqLoadsQ, false);

			// Linear load flags: a main switch with Z, F and Alpha detail flags.
			Item.DrawLinearLoads = reader.BoolAttributeValue(ConstantesXML.DrawLinearLoads, false);
			Item.DrawLinearLoadsZ = reader.BoolAttributeValue(ConstantesXML.DrawLinearLoadsZ, false);
			Item.DrawLinearLoadsF = reader.BoolAttributeValue(ConstantesXML.DrawLinearLoadsF, false);
			Item.DrawLinearLoadsAlpha = reader.BoolAttributeValue(ConstantesXML.DrawLinearLoadsAlpha, false);

			// Distributed load flags come in two Z/Q pairs (Z1 with Q1, Z2 with Q2) plus Alpha,
			// each a separate attribute.
			Item.DrawDistributedLoads = reader.BoolAttributeValue(ConstantesXML.DrawDistributedLoads, false);
			Item.DrawDistributedLoadsZ1 = reader.BoolAttributeValue(ConstantesXML.DrawDistributedLoadsZ1, false);
			Item.DrawDistributedLoadsQ1 = reader.BoolAttributeValue(ConstantesXML.DrawDistributedLoadsQ1, false);
			Item.DrawDistributedLoadsZ2 = reader.BoolAttributeValue(ConstantesXML.DrawDistributedLoadsZ2, false);
			Item.DrawDistributedLoadsQ2 = reader.BoolAttributeValue(ConstantesXML.DrawDistributedLoadsQ2, false);
			Item.DrawDistributedLoadsAlpha = reader.BoolAttributeValue(ConstantesXML.DrawDistributedLoadsAlpha, false);

			// Wave load properties carry a WaveLoads infix that their keys lack: DrawWaveLoadsP1
			// is stored under ConstantesXML.DrawP1, and so on. Renaming a property does not rename
			// its attribute, so matching property to key in this block needs care.
			Item.DrawWaveLoads = reader.BoolAttributeValue(ConstantesXML.DrawWaveLoads, false);
			Item.DrawWaveLoadsFrontNullPressureLevel = reader.BoolAttributeValue(ConstantesXML.DrawFrontNullPressureLevel, false);
			Item.DrawWaveLoadsP1 = reader.BoolAttributeValue(ConstantesXML.DrawP1, false);
			Item.DrawWaveLoadsP1Level = reader.BoolAttributeValue(ConstantesXML.DrawP1Level, false);
			Item.DrawWaveLoadsP2 = reader.BoolAttributeValue(ConstantesXML.DrawP2, false);
			Item.DrawWaveLoadsP2Level = reader.BoolAttributeValue(ConstantesXML.DrawP2Level, false);
			Item.DrawWaveLoadsP3 = reader.BoolAttributeValue(ConstantesXML.DrawP3, false);
			Item.DrawWaveLoadsP3Level = reader.BoolAttributeValue(ConstantesXML.DrawP3Level, false);

			// Seismic flags close the list. They use the key and property names exactly as spelled
			// in ConstantesXML and the interface, and WriteXml must use the same keys for the
			// values to round-trip.
			Item.DrawSeimsmicConditions = reader.BoolAttributeValue(ConstantesXML.DrawSeimsmicConditions, false);
			Item.DrawSeimsmicConditionsKh = reader.BoolAttributeValue(ConstantesXML.DrawSeimsmicConditionsKh, false);
			Item.DrawSeimsmicConditionsKv = reader.BoolAttributeValue(ConstantesXML.DrawSeimsmicConditionsKv, false);
			Item.DrawSeimsmicConditionsMethod = reader.BoolAttributeValue(ConstantesXML.DrawSeimsmicConditionsMethod, false);
		}

		/// <summary>
		/// Emits one attribute per property onto the element the writer has open. It never calls
		/// WriteStartElement or WriteEndElement, so the caller must open the element first and
		/// close it afterwards, as the project serializer does around each scenario.
		/// </summary>
		public override void WriteXml(System.Xml.XmlWriter writer)
		{
			// bool.ToString ignores the format provider and yields "True" or "False". The
			// InvariantCulture argument only keeps every line in the same shape.
			writer.WriteAttributeString(ConstantesXML.IsOrthonormal, Item.IsOrthonormal.ToString(System.Globalization.CultureInfo.InvariantCulture));

			// Doubles are formatted with InvariantCulture so the decimal separator is always a
			// period. For example, 1.25 is written "1.25" even where the current culture would
			// give "1,25", and a NaN value is written as "NaN".
			writer.WriteAttributeString(ConstantesXML.FontEnlargement, Item.FontEnlargement.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.LoadsWallRatio, Item.LoadsWallRatio.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.LoadsSoilRatio, Item.LoadsSoilRatio.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.LoadsHydraulicRatio, Item.LoadsHydraulicRatio.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.ArrowGap, Item.ArrowGap.ToString(System.Globalization.CultureInfo.InvariantCulture));

			// The sheet pile block matches the read side line for line, so a flag missing from
			// either method shows up as a gap in the pairing.
			writer.WriteAttributeString(ConstantesXML.DrawSheetPile, Item.DrawSheetPile.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawSheetPileName, Item.DrawSheetPileName.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawSheetPileZTop, Item.DrawSheetPileZTop.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawSheetPileZBottom, Item.DrawSheetPileZBottom.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawSheetPileLambda, Item.DrawSheetPileLambda.ToString(System.Globalization.CultureInfo.InvariantCulture));

			// An XmlWriter from XmlWriter.Create rejects a repeated attribute name on one element,
			// so each ConstantesXML key may appear only once in this method.
			writer.WriteAttributeString(ConstantesXML.DrawAnchor, Item.DrawAnchor.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawAnchorZHeadWall, Item.DrawAnchorZHeadWall.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawAnchorZAnchorWall, Item.DrawAnchorZAnchorWall.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawAnchorAlpha, Item.DrawAnchorAlpha.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawAnchorLFree, Item.DrawAnchorLFree.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawAnchorLEmbedded, Item.DrawAnchorLEmbedded.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawAnchorFed, Item.DrawAnchorFed.ToString(System.Globalization.CultureInfo.InvariantCulture));

			// Natural ground level flags go out under their DrawNGL-prefixed keys, the same
			// constants ReadXml looks up.
			writer.WriteAttributeString(ConstantesXML.DrawNGL, Item.DrawNGL.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawNGLZ0, Item.DrawNGLZ0.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawNGLZ1, Item.DrawNGLZ1.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawNGLBeta, Item.DrawNGLBeta.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawNGLA, Item.DrawNGLA.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawNGLB, Item.DrawNGLB.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawNGLDeltaA, Item.DrawNGLDeltaA.ToString(System.Globalization.CultureInfo.InvariantCulture));

			// Soil flags, written in the order ReadXml reads them.
			writer.WriteAttributeString(ConstantesXML.DrawSoil, Item.DrawSoil.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawSoilName, Item.DrawSoilName.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawSoilZ, Item.DrawSoilZ.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawSoilC, Item.DrawSoilC.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawSoilPhi, Item.DrawSoilPhi.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawSoilGamma, Item.DrawSoilGamma.ToString(System.Globalization.CultureInfo.InvariantCulture));

			// DrawSoilGammaPrime keeps its separate position here too.
			writer.WriteAttributeString(ConstantesXML.DrawSoilGammaPrime, Item.DrawSoilGammaPrime.ToString(System.Globalization.CultureInfo.InvariantCulture));

			// Hydraulic condition flags, one attribute each.
			writer.WriteAttributeString(ConstantesXML.DrawHydraulicConditions, Item.DrawHydraulicConditions.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawHydraulicConditionsZw, Item.DrawHydraulicConditionsZw.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawHydraulicConditionsPressureZ, Item.DrawHydraulicConditionsPressureZ.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawHydraulicConditionsPressureU, Item.DrawHydraulicConditionsPressureU.ToString(System.Globalization.CultureInfo.InvariantCulture));

			// Caquot load flags.
			writer.WriteAttributeString(ConstantesXML.DrawCaquotLoads, Item.DrawCaquotLoads.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawCaquotLoadsZ, Item.DrawCaquotLoadsZ.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawCaquotLoadsQ, Item.DrawCaquotLoadsQ.ToString(System.Globalization.CultureInfo.InvariantCulture));

			// Boussinesq load flags.
			writer.WriteAttributeString(ConstantesXML.DrawBoussinesqLoads, Item.DrawBoussinesqLoads.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawBoussinesqLoadsZ, Item.DrawBoussinesqLoadsZ.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawBoussinesqLoadsA, Item.DrawBoussinesqLoadsA.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawBoussinesqLoadsL, Item.DrawBoussinesqLoadsL.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawBoussinesqLoadsQ, Item.DrawBoussinesqLoadsQ.ToString(System.Globalization.CultureInfo.InvariantCulture));

			// Linear load flags.
			writer.WriteAttributeString(ConstantesXML.DrawLinearLoads, Item.DrawLinearLoads.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawLinearLoadsZ, Item.DrawLinearLoadsZ.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawLinearLoadsF, Item.DrawLinearLoadsF.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawLinearLoadsAlpha, Item.DrawLinearLoadsAlpha.ToString(System.Globalization.CultureInfo.InvariantCulture));

			// Distributed load flags, with the two Z/Q pairs kept in the same order as on the read
			// side.
			writer.WriteAttributeString(ConstantesXML.DrawDistributedLoads, Item.DrawDistributedLoads.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawDistributedLoadsZ1, Item.DrawDistributedLoadsZ1.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawDistributedLoadsQ1, Item.DrawDistributedLoadsQ1.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawDistributedLoadsZ2, Item.DrawDistributedLoadsZ2.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawDistributedLoadsQ2, Item.DrawDistributedLoadsQ2.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawDistributedLoadsAlpha, Item.DrawDistributedLoadsAlpha.ToString(System.Globalization.CultureInfo.InvariantCulture));

			// The wave keys again drop the WaveLoads infix; for example,
			// DrawWaveLoadsFrontNullPressureLevel goes out under
			// ConstantesXML.DrawFrontNullPressureLevel, which must be the key ReadXml uses for
			// that property.
			writer.WriteAttributeString(ConstantesXML.DrawWaveLoads, Item.DrawWaveLoads.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawFrontNullPressureLevel, Item.DrawWaveLoadsFrontNullPressureLevel.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawP1, Item.DrawWaveLoadsP1.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawP1Level, Item.DrawWaveLoadsP1Level.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawP2, Item.DrawWaveLoadsP2.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawP2Level, Item.DrawWaveLoadsP2Level.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawP3, Item.DrawWaveLoadsP3.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawP3Level, Item.DrawWaveLoadsP3Level.ToString(System.Globalization.CultureInfo.InvariantCulture));

			// Seismic flags are the last attributes written. Nothing follows them, so the element
			// stays open for the caller.
			writer.WriteAttributeString(ConstantesXML.DrawSeimsmicConditions, Item.DrawSeimsmicConditions.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawSeimsmicConditionsKh, Item.DrawSeimsmicConditionsKh.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawSeimsmicConditionsKv, Item.DrawSeimsmicConditionsKv.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteAttributeString(ConstantesXML.DrawSeimsmicConditionsMethod, Item.DrawSeimsmicConditionsMethod.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}
	}
}

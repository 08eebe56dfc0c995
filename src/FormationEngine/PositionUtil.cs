// Places a job cell's partner parts (JobMaker) where the tile holds them around the body.
using UnityEngine;
using AssetLoad;

namespace FormationEngine
{
	public static class PositionUtil
	{
		/// <summary>The face parts on the body that they were set up on (JobFace.Setup).</summary>
		public static void SetPosition(PartnerParts parts)
		{
			foreach (var face in new[] { parts.EyTog.eye, parts.EyTog.eye_ba, parts.EyTog.mouth })
			{
				face.widget.transform.localPosition = Offset(face, parts.EyTexture);
			}
		}

		/// <summary>The arm on the body (the body's child "Arm").</summary>
		public static void SetPositionArm(PartnerParts parts)
		{
			Body(parts).Find("Arm").localPosition = Offset(parts.ArmTexture, parts.EyTexture);
		}

		/// <summary>The second body beside the body (the body's sibling "GranBody").</summary>
		public static void SetPositionGran(PartnerParts parts)
		{
			Transform body = Body(parts);
			body.parent.Find("GranBody").localPosition = body.localPosition + Offset(parts.GranTexture, parts.EyTexture);
		}

		/// <summary>The body: the widget that the face parts were set up on.</summary>
		static Transform Body(PartnerParts parts)
		{
			return parts.EyTog.eye.widget.transform.parent;
		}

		/// <summary>A part's offset from the body: the offset of its rectangle's centre from the body's on the tile.</summary>
		static Vector3 Offset(PartnerParts.TileTexture part, PartnerParts.TileTexture body)
		{
			return new Vector3(
				part.Coord.x + part.Coord.width * 0.5f - body.Coord.x - body.Coord.width * 0.5f,
				part.Coord.y + part.Coord.height * 0.5f - body.Coord.y - body.Coord.height * 0.5f, 0f);
		}
	}
}

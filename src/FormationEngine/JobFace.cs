// The face parts of a job cell's partner (JobMaker): shown on a body by widgets of their own, drawn in order over the body.
using UnityEngine;
using Face = AssetLoad.PartnerParts.FaceTexture;

namespace FormationEngine
{
	public static class JobFace
	{
		/// <summary>
		/// Shows the face part on the body: the body's child widget named after the part (made on the first call) with
		/// the part cut from the tile. The part keeps the widget for the sorting and placing that follow.
		/// </summary>
		public static void Setup(Face part, UITexture body)
		{
			Transform child = body.transform.Find(part.name);
			UITexture widget = child != null ? child.GetComponent<UITexture>() : null;
			if (widget == null)
			{
				var go = new GameObject(part.name);
				go.transform.parent = body.transform;
				go.transform.localScale = Vector3.one;
				go.transform.localPosition = Vector3.zero;
				widget = go.AddComponent<UITexture>();
			}
			widget.shader = body.shader;
			widget.mainTexture = TextureCut.TextureCutter(part.tile, part.Coord);
			widget.width = part.Coord.width;
			widget.height = part.Coord.height;
			widget.gameObject.SetActive(true);
			part.widget = widget;
		}

		/// <summary>The face part over the body on the bone: the eyes' back under the eyes and the mouth, all over the head.</summary>
		public static void SetupSort(Face part, SmoothMoves.BoneController bone)
		{
			part.widget.depth = Depth(bone) + (part.name == "eye_ba" ? 2 : 3);
		}

		/// <summary>The head just over the body on the bone.</summary>
		public static void SetupSortHead(UITexture head, SmoothMoves.BoneController bone)
		{
			head.depth = Depth(bone) + 1;
		}

		/// <summary>The arm over the body and its face.</summary>
		public static void SetupSortArm(UITexture arm, SmoothMoves.BoneController bone)
		{
			arm.depth = Depth(bone) + 4;
		}

		/// <summary>The depth of the body's widget, on the bone's object.</summary>
		static int Depth(SmoothMoves.BoneController bone)
		{
			return bone.GetComponent<UIWidget>().depth;
		}
	}
}

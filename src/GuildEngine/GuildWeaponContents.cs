/*
 * Weapon list entry that builds itself a small generated mesh at start. It shows its children and
 * its damage effect only while that mesh is visible to a camera. MaskEnable separately toggles a
 * black overlay.
 */
using AssetLoad;
using UnityEngine;

namespace GuildEngine {
	public class GuildWeaponContents : MonoBehaviour {
		[SerializeField] private Menu.DamagedEffect damagedEffect;
		[SerializeField] private GameObject blackMask;

		private ListWeapon _listWeapon;
		public ListWeapon ListWeapon { get { return this._listWeapon; } set { this._listWeapon = value; } }
		private Mesh mesh;
		private MeshFilter meshFilter;
		private Vector3[] vertices;
		private int[] triangles;
		private Vector2[] uvs;

		private void Start () {
			this.mesh = new Mesh();
			this.meshFilter = (MeshFilter)GetComponent("MeshFilter");
			this.SimpleMesh();
		}

		private void Update () {

		}
		private void SimpleMesh () {
			this.mesh.Clear();
			this.vertices = new Vector3[3];
			this.vertices[0] = new Vector3(0, 180, 0);
			this.vertices[1] = new Vector3(-20, -180, 0);
			this.vertices[2] = new Vector3(-20, -180, 0);

			this.triangles = new int[3];
			this.triangles[0] = 0;
			this.triangles[1] = 1;
			this.triangles[2] = 2;

			this.uvs = new Vector2[3];
			this.uvs[0] = Vector2.zero;
			this.uvs[1] = Vector2.right;
			this.uvs[2] = Vector2.up;

			this.mesh.vertices = this.vertices;
			this.mesh.triangles = this.triangles;
			this.mesh.uv = this.uvs;
			this.mesh.RecalculateNormals();
			// Visibility callbacks are judged from these bounds, which span x from -20 to 0 and y
			// from -180 to 180. OnBecameVisible and OnBecameInvisible fire as that box enters or
			// leaves a camera's view.
			this.mesh.RecalculateBounds();
			this.meshFilter.sharedMesh = this.mesh;
			// Renames the same mesh instance that was just assigned.
			this.meshFilter.sharedMesh.name = "SimpleMesh";
		}

		public void MaskEnable (bool value) {
			this.blackMask.SetActive(value);
		}

		private void OnBecameVisible () {
			ContentsViewSwitch(true);
		}

		private void OnBecameInvisible () {
			ContentsViewSwitch(false);
		}

		private void ContentsViewSwitch (bool flag) {
			ChildActive(flag);
			this.damagedEffect.enabled = flag;
		}

		private void ChildActive (bool value) {
			// Only direct children are toggled, never this object itself, so its renderer keeps
			// receiving visibility callbacks and can switch the children back on.
			foreach (Transform parent in this.transform) {
				parent.gameObject.SetActive(value);
			}
		}
	}
}

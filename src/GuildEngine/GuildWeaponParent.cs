/*
 * Each weapon row parent in the guild lending list. Start gives the object a three-vertex mesh
 * spanning 360 units in height, and the renderer's visibility callbacks then build or remove the
 * row's contents. Becoming visible instantiates the weapon contents under this weapon's parentList
 * entry. Becoming invisible destroys them. GuildWeaponMaker.contentsList records which ids
 * currently have contents. Clicking an available weapon registers it for lending through the API
 * and then opens the lend-weapon selection.
 */
using FormationEngine;
using Global;
using Nordatro;
using Model;
using UnityEngine;
using System.Collections;

namespace GuildEngine
{
	public class GuildWeaponParent : FormationEngine.OpenWeaponDetail
	{
		[SerializeField]
		private GameObject listWeaponPrefab;
		
		private Mesh mesh;
		private MeshFilter meshFilter;
		private Vector3[] vertices;
		private int[] triangles;
		private Vector2[] uvs;
		
		private ClientWeapon _weapon;
		public ClientWeapon Weapon
		{
			get
			{
				return _weapon;
			}
			set
			{
				_weapon = value;
			}
		}
		
		private void Start()
		{
			mesh = new Mesh();
			meshFilter = (MeshFilter)GetComponent("MeshFilter");
			
			SimpleMesh();
		}
		
		private void SimpleMesh()
		{
			mesh.Clear();
			
			vertices = new Vector3[]
			{
				new Vector3(0, 180, 0),
				new Vector3(-20, -180, 0),
				new Vector3(-20, -180, 0)
			};
			
			triangles = new int[]{ 0, 1, 2 };
			
			uvs = new Vector2[]
			{
				Vector2.zero,
				Vector2.right,
				Vector2.up
			};
			
			mesh.vertices = vertices;
			mesh.triangles = triangles;
			mesh.uv = uvs;
			
			mesh.RecalculateNormals();
			mesh.RecalculateBounds();
			
			// The mesh is assigned as sharedMesh and named there, so the name is set on this mesh
			// instance.
			meshFilter.sharedMesh = mesh;
			meshFilter.sharedMesh.name = "SimpleMesh";
		}
		
		private void OnBecameVisible()
		{
			ContentsViewSwitch(true);
		}
		
		private void OnBecameInvisible()
		{
			ContentsViewSwitch(false);
		}
		
		private void ContentsViewSwitch(bool flag)
		{
			if (flag)
			{
				StartCoroutine(MakeWeapon());
			}
			else
			{
				// Destroys every child of the registered parent and drops the id from
				// contentsList, so the next visible event builds the contents again.
				if (_weapon != null && SingletonMonoBehaviour<GuildWeaponMaker>.Instance.parentList.ContainsKey(_weapon.userWeapon.id))
				{
					foreach (Transform t in SingletonMonoBehaviour<GuildWeaponMaker>.Instance.parentList[_weapon.userWeapon.id].transform)
					{
						Destroy(t.gameObject);
					}
					
					SingletonMonoBehaviour<GuildWeaponMaker>.Instance.contentsList.Remove(_weapon.userWeapon.id);
				}
			}
		}
		
		private IEnumerator MakeWeapon()
		{
			// The contentsList check keeps a repeated visible event from creating a second copy
			// while contents exist.
			if (_weapon != null && !SingletonMonoBehaviour<GuildWeaponMaker>.Instance.contentsList.ContainsKey(_weapon.userWeapon.id))
			{
				var weaponContents = Instantiate<GameObject>(listWeaponPrefab);
				weaponContents.transform.parent = SingletonMonoBehaviour<GuildWeaponMaker>.Instance.parentList[_weapon.userWeapon.id].transform;
				weaponContents.transform.localScale = Vector3.one;
				weaponContents.transform.localPosition = Vector3.zero;
				
				// The id is registered before the texture loads, so visibility events during
				// loading see it as present.
				SingletonMonoBehaviour<GuildWeaponMaker>.Instance.contentsList[_weapon.userWeapon.id] = weaponContents;
				var lw = weaponContents.GetComponent<DefenseWeaponSelect>();
				
				// Every child starts inactive before SetupWeapon and SetupTexture run.
				foreach (Transform t in weaponContents.transform)
				{
					t.gameObject.SetActive(false);
				}
				
				lw.SetupWeapon(_weapon);
				var faceTexture = lw.SetupTexture(_weapon);
				
				// Steps the texture enumerator once per frame until MoveNext returns false.
				while (faceTexture.MoveNext())
				{
					yield return null;
				}
				
			}
		}
		
		private void OnPress(bool isPress)
		{
			Press(isPress);
		}
		
		private void Update()
		{
			// Calls the inherited long-tap check every frame.
			LongTap(true);
		}
		
		private void OnDrag(Vector2 delta)
		{
			this.delta = delta;
		}
		
		private void OnClick()
		{
			tapFlg = false;
			var cw = DeckManager.userWeapons[uniqueId];
			
			// A weapon flagged IsLost, IsHunt or isRepair ignores the click.
			if (!cw.IsLost && !cw.IsHunt && !cw.isRepair)
			{
				SingletonMonoBehaviour<GuildWeaponMaker>.Instance.StopRootCoroutine();
				// Stops the maker's root coroutine before the request. On response, it passes the
				// weapon_id and a callback that sends the LendWeapon scene event.
				ApiCall.CreateGuildLendingUserWeapon(cw.userWeapon.id, res =>
				                                     SingletonMonoBehaviour<GuildSceneManager>.Instance.LendWeaponUI.SelectLendWeapon
				                                     (cw.userWeapon.weapon_id, () =>
				                                      SingletonMonoBehaviour<GuildSceneManager>.Instance.SendEvent<GuildSceneManager.SceneSendKey>
				                                      (GuildSceneManager.SceneSendKey.LendWeapon)));
			}
		}
	}
}

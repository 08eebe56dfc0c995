/*
 * Menu list cell that shows its children and damage effect only while its renderer is on camera,
 * and covers the weapon with a black mask depending on the active repair or reinforce screen
 * state. Start gives the object a generated three-vertex mesh. The repair branch reads the weapon
 * without a null check, so SetWeapon should come before the cell becomes visible.
 */
using UnityEngine;
using RepairEngine;
using ReinforceEngine;
using Menu;
using Nordatro;

using Model;

namespace Menu
{
	public class WeaponContents : MonoBehaviour
	{
		[SerializeField]
		private DamagedEffect damagedEffect;
		
	    [SerializeField]
		private GameObject blackMask;
		
	    private ClientWeapon _weapon;
	    
	    private Mesh mesh;
	    private MeshFilter meshFilter;
	    private Vector3[] vertices;
	    private int[] triangles;
	    private Vector2[] uvs;
	
		void Start () 
		{
			mesh = new Mesh();
			meshFilter = (MeshFilter)GetComponent("MeshFilter");
			
			SimpleMesh();
		}
		
		private void SimpleMesh()
		{
			mesh.Clear();
			
			// 頂点座標の設定
			vertices = new Vector3[ 3 ];
			vertices[ 0 ] = new Vector3(  0f, 180f,0f );
			vertices[ 1 ] = new Vector3( -20f, -180f, 0f );
			vertices[ 2 ] = new Vector3( -20f,-180f, 0f );
			
			// どの順序で三角形を描くか
			triangles = new int[ 3 ];
			triangles[ 0 ] = 0;
			triangles[ 1 ] = 1;
			triangles[ 2 ] = 2;
			
			// テクスチャのUV座標の割り当て
			uvs = new Vector2[ 3 ];
			uvs[ 0 ] = Vector2.zero;
			uvs[ 1 ] = Vector2.right;
			uvs[ 2 ] = Vector2.up;
			
			mesh.vertices = vertices;
			mesh.triangles = triangles;
			mesh.uv = uvs;
			
			mesh.RecalculateNormals();
			// Bounds follow the vertices, and Unity's culling uses them to decide when
			// OnBecameVisible and OnBecameInvisible fire.
			mesh.RecalculateBounds();
			
			meshFilter.sharedMesh = mesh;
			meshFilter.sharedMesh.name = "SimpleMesh";
		}
		
		public void SetWeapon(ClientWeapon w)
		{ 
		    this._weapon = w;
		}
		
		public void MaskEnable(bool value)
		{ 
		    blackMask.SetActive(value);
		}

		// カメラに映っているとき
		void OnBecameVisible()
		{
			ContentsViewSwitch(true);
			
			// repairの場合
			SingletonMonoBehaviour<RepairSceneManager>.TryAction((manager) => 
	        {
	            switch(manager.CurrentStateName)
	            {
	                case "WeaponSelect":
	                    // && binds tighter than ||, so the mask shows when the weapon is hunting,
	                    // under repair, or at full LP and full HP together.
	                    MaskEnable(this._weapon.IsHunt || this._weapon.isRepair || this._weapon.LpRate == 1f && this._weapon.HpRate == 1f);
	                    break;
	            }
	        });
	        
			// reinforceの場合
			SingletonMonoBehaviour<ReinforceSceneManager>.TryAction((manager) => 
	        {
	            // With no weapon set, the reinforce branch leaves the mask as it was.
	            if(this._weapon != null){
	                switch(manager.CurrentStatus)
	                {
	                    case "Top":
	                       MaskEnable(this._weapon.IsMaxLevel || this._weapon.IsLost);
	                       break;
	                    case "RemodelTop":
	                       // On the remodel screen, weapons that cannot evolve or are lost are
	                       // masked.
	                       MaskEnable(!this._weapon.EvolveEnable || this._weapon.IsLost);
	                       break;
	                }
	            }
	        });
		}
		
		// カメラから外れたとき
		void OnBecameInvisible()
		{
			ContentsViewSwitch(false);
		}
		
		// ダメージエフェクトとLvを画面内にしか出さないようにする。
		private void ContentsViewSwitch(bool flag) 
		{
			ChildActive(flag);	// 子要素は全て表示設定
			
			damagedEffect.enabled = flag;	// ダメージエフェクト
			
		}
		
		private void ChildActive(bool value)
		{
			// Enumerating a Transform yields only its direct children; deeper objects follow their
			// parent's active state.
			foreach(Transform child in transform)
			{
				child.gameObject.SetActive(value);
			}
		}
		
	}
}

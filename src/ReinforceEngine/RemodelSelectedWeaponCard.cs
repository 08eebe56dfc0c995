/*
 * Animates a card texture along a three-point arc between stepStartX and stepEndX, forward with
 * Play and backward with Reverse, each over 0.55 seconds. Both share one Spline whose points are
 * replaced on each call. Both also share one tween field, which Update stops once its elapsed time
 * passes the threshold. Reverse also runs a caller's callback when its tween completes.
 */
using UnityEngine;
using DaikonForge.Tween;
using System.Collections.Generic;
using System;

namespace ReinforceEngine
{
	public class RemodelSelectedWeaponCard : MonoBehaviour 
	{
		[SerializeField] private UITexture texture;
		
		//floatingに使う地面の座標
		[SerializeField] private float ground;
		//floatingに使うトップの座標
		[SerializeField] private float top;
		//floatingに使う開始のxの座標
		[SerializeField] private float stepStartX;
		//floatingに使う終了のxの座標
		[SerializeField] private float stepEndX; 
		
		//基準になるトランスフォーム
		[SerializeField] private Transform rootTrans;

		// animation
		private TweenBase animation;
		private Spline spline = new Spline();
		private float stepInDurationThreshold = 0.55f;	// 進化武器のステップインの継続時間.ここで指定した時間になったらTweenを強制的にStopさせる.

		void Update()
		{
			// Stops and releases the tween once its elapsed time passes stepInDurationThreshold,
			// whichever of Play or Reverse started it.
			if(animation != null && animation.ElapsedTime > 0f && animation.ElapsedTime > this.stepInDurationThreshold)
			{
				animation.Stop();
				animation = null;				
			}
		}
		
		public void Play()
		{
			//開始時
			Vector3 startVector = new Vector3(this.stepStartX, this.ground, 0f) + rootTrans.position;
			//中間
			Vector3 centerVector = new Vector3(this.stepStartX - Mathf.Abs(this.stepStartX - this.stepEndX) / 2f, top, 0f) + rootTrans.position;
			//最後の位置
			Vector3 endVector = new Vector3(this.stepEndX, this.ground, 0f) + rootTrans.position;
			
			// The peak sits at height top and x = stepStartX - |stepStartX - stepEndX| / 2, so
			// start 300 and end 100 give 200, halfway between them.
			Spline.ControlPoint point1 = new Spline.ControlPoint(startVector, Vector3.zero);
			Spline.ControlPoint point2 = new Spline.ControlPoint(centerVector, Vector3.zero);
			Spline.ControlPoint point3 = new Spline.ControlPoint(endVector, Vector3.zero);
			
			List<Spline.ControlPoint> pointList = new List<Spline.ControlPoint>();
			pointList.Add(point1);
			pointList.Add(point2);
			pointList.Add(point3);
			
			this.spline.ControlPoints = pointList;				
			
			// The duration is the same 0.55 s threshold that Update checks against.
			Tween<float> animation =  texture.transform.TweenPath(this.spline, false).SetDuration(stepInDurationThreshold);
			this.animation = animation;				
			animation.Play();
		}

		public void Reverse(Action callback)
		{
			//開始時
			Vector3 startVector = new Vector3(this.stepEndX, this.ground, 0f) + rootTrans.position;
			//中間
			Vector3 centerVector = new Vector3(this.stepStartX - Mathf.Abs(this.stepStartX - this.stepEndX) / 2f, top, 0f) + rootTrans.position;
			//最後の位置
			Vector3 endVector = new Vector3(this.stepStartX, this.ground, 0f) + rootTrans.position;
			
			// Only the ends are swapped, so the card starts at stepEndX and ends at stepStartX;
			// the peak is computed exactly as in Play, so the same arc is run backward.
			Spline.ControlPoint point1 = new Spline.ControlPoint(startVector, Vector3.zero);
			Spline.ControlPoint point2 = new Spline.ControlPoint(centerVector, Vector3.zero);
			Spline.ControlPoint point3 = new Spline.ControlPoint(endVector, Vector3.zero);
			
			List<Spline.ControlPoint> pointList = new List<Spline.ControlPoint>();
			pointList.Add(point1);
			pointList.Add(point2);
			pointList.Add(point3);
			
			this.spline.ControlPoints = pointList;				

			Tween<float> animation =  texture.transform.TweenPath(this.spline, false).SetDuration(stepInDurationThreshold);
			this.animation = animation;
			// Wraps the parameterless callback in the TweenCallback form that OnCompleted takes,
			// ignoring the tween argument.
			TweenCallback callback2 = (v) =>
			{
				callback();
			};
			animation.OnCompleted(callback2);
			animation.Play();
		}
	}		
}

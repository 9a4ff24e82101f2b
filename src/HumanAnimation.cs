using UnityEngine;

/// <summary>
/// 人物动画
/// </summary>
public class HumanAnimation {

	/// <summary>
	/// 播放动画组件中的第index个动画
	/// </summary>
	public void PlayAnima(Animation anim, int index){
		int i = 0;
		foreach(AnimationState state in anim){
			if(i == index){
				anim.Play(state.name);
				return;
			}
			i++;
		}
	}
}

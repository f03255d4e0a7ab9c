// Stand-in for 2D Toolkit (tk2d), a renderer, not rebuilt: the sprite, text and animator parts
// that the game's scripts call, holding their state so that the game runs.
using UnityEngine;

public class tk2dSprite : MonoBehaviour {
	public int spriteId;
}

public class tk2dTextMesh : MonoBehaviour {
	public string text;
}

// A clip plays for about one second, then stops.
public class tk2dSpriteAnimator : MonoBehaviour {
	public string CurrentClip;//the clip last played
	private float left;

	public void Play (string clip) {
		if(IsPlaying(clip)) return;
		CurrentClip = clip;
		left = 1f;
	}

	public void Stop () {
		left = 0;
	}

	public bool IsPlaying (string clip) {
		return CurrentClip == clip && left > 0;
	}

	void Update () {
		left -= Time.deltaTime;
	}
}

public class tk2dSpriteCollectionData {
}

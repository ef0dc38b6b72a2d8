// Stand-in for Spine's runtime Skeleton, SkeletonData, Skin and Bone (no skeleton asset: every bone and skin name exists).
using System.Collections.Generic;

namespace Spine
{
	public class Bone
	{
		public string Name { get; private set; }
		public float WorldScaleX = 1f;
		public float WorldScaleY = 1f;

		public Bone(string name) { Name = name; }
	}

	public class Skin
	{
		public string Name { get; private set; }

		public Skin(string name) { Name = name; }
	}

	public class SkeletonData
	{
		readonly Dictionary<string, Skin> skins = new Dictionary<string, Skin>();

		public Skin FindSkin(string skinName)
		{
			if (string.IsNullOrEmpty(skinName)) return null;
			Skin skin;
			if (!skins.TryGetValue(skinName, out skin)) skins[skinName] = skin = new Skin(skinName);
			return skin;
		}
	}

	public class Skeleton
	{
		public SkeletonData data = new SkeletonData();
		public Skin Skin { get; private set; }
		readonly Dictionary<string, Bone> bones = new Dictionary<string, Bone>();

		public Bone FindBone(string boneName)
		{
			Bone bone;
			if (!bones.TryGetValue(boneName, out bone)) bones[boneName] = bone = new Bone(boneName);
			return bone;
		}

		public void SetSkin(string skinName)
		{
			Skin = data.FindSkin(skinName);
		}

		// Puts every bone back to its setup pose.
		public void SetToSetupPose()
		{
			foreach (Bone bone in bones.Values)
			{
				bone.WorldScaleX = 1f;
				bone.WorldScaleY = 1f;
			}
		}
	}
}

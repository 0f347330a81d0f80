/*
 * Folder prefixes under Resources for UI prefabs, images, sounds and tables. SkinPath is a format
 * string whose {0} takes a skin identifier.
 */
using UnityEngine;

public class ResourceDefine
{
    public const string UIPath = "UIPrefab/";
    public const string Image = "Image/";
    public const string Icon = "Icon/";
    public const string Albums = "Albums/";
    public const string Sounds = "Sounds/";
    public const string OggSounds = "Ogg/";
    public const string SympleOggSounds = "SympleOgg/";
    public const string TablePath = "Tables/";
    public const string SkinPath = "Skin/{0}/Skin";
    public const string SongImage = "SongImage/";
    public const string DogSkin = "Dog/Skin";

}

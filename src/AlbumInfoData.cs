/*
 * Table of AlbumInfo rows keyed by each row's integer ID.
 */
using UnityEngine;

public class AlbumInfoData : TemplateDict<int, AlbumInfo>
{

}

/*
 * Text table whose rows are TxtTemplate entries, looked up by their string key.
 */
using UnityEngine;


public class LanguageStringData :TemplateDict<string,TxtTemplate>
{

	
}

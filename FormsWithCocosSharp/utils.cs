/*
 * XORs each character's code with key, building the result string character by character.
 */
using System;

namespace FormsWithCocosSharp
{
	static class utils
	{
		public static  string XorText(string text,int key) {
			string tmp = "";
			for (int i=0;i< text.Length;i++){
				int symb = Convert.ToInt32(text[i]);
				symb = symb ^ key;
				tmp += char.ConvertFromUtf32(symb);
				}
			return tmp;
			}
		}
	}

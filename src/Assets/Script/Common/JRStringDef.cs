/*
 * Shared constants: language ids, Chinese 0 and English 1, plus two strings.
 */
using UnityEngine;

public class JRStringDef {
  public const int LANGUAGE_CHN = 0;
  public const int LANGUAGE_ENG = 1;

  public const string test1 = "0";
  public const string test2 = "1";
}

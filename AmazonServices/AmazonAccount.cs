using System;

namespace Amazon.Services
{
  /// <summary>
  /// The credentials that every call is signed with. Name is only shown to users; an account
  /// without one is shown as "Amazon".
  /// </summary>
  public class AmazonAccount
  {
    private string key;
    private string secretKey;
    private string name;

    public string Key {
      get { return key; }
    }

    public string SecretKey {
      get { return secretKey; }
    }

    public string Name {
      get { return name; }
      set { name = value; }
    }

    public AmazonAccount(string key, string secretKey) {
      this.key = key;
      this.secretKey = secretKey;
    }
  }
}

// 拉取邮件的类型，1系统邮件 2私信，0表示所有的
public enum MAIL_TAG
{
  ALL = 0,
}

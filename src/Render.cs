namespace Render
{
    //广告展示类型
    public enum ADType { NORMAL_1, NORMAL_2, NATIVE_1, NATIVE_2, NATIVE_MUL, BANNER, BANNER_NATIVE, BANNER_TEMPLET, REWARD, FULLSCREENVIDEO }

    //广告请求类型
    public enum ADSort { BANNER, IMAGE, REWARD, FULLSCREENVIDEO }
}

using System;

namespace MangoMVC.Controller
{
    /// <summary>
    /// 메시지 클래스
    /// </summary>
    public class Message : Model.ISerializable
    {
        /// <summary>
        /// 메시지 헤더
        /// </summary>
        public Header header { get; set; }

        /// <summary>
        /// 메시지 바디
        /// </summary>
        public Model.ISerializable body { get; set; }

        /// <summary>
        /// 기본 생성자
        /// </summary>
        public Message()
        {
            header = null;
            body = null;
        }

        /// <summary>
        /// 메시지 헤더 & 바디 객체의 바이트 배열을 반환 하는 함수
        /// </summary>
        /// <returns>메시지 헤더 & 바디 객체의 바이트 배열</returns>
        public byte[] GetBytes()
        {
            byte[] result = new byte[GetSize()];

            if (header != null)
            {
                header.GetBytes().CopyTo(result, 0);
            }

            if (body != null)
            {
                body.GetBytes().CopyTo(result, header == null ? 0 : header.GetSize());
            }

            return result;
        }

        /// <summary>
        /// 메시지 헤더 & 바디 객체의 바이트 배열 크기 획득 함수
        /// </summary>
        /// <returns>메시지 헤더 & 바디 객체 바이트 배열의 크기</returns>
        public int GetSize()
        {
            int totalSize = 0;

            if (header != null)
            {
                totalSize += header.GetSize();
            }

            if (body != null)
            {
                totalSize += body.GetSize();
            }

            return totalSize;
        }

        public void Print()
        {
        }
    }
}

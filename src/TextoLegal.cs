/*
 * Holds the application's legal notices as ready-made text: terms of use, a privacy policy and a
 * licensing agreement. Each notice is kept as three parallel strings in Portuguese, English and
 * Spanish, told apart by the PT, EN or ES suffix on the field name. The class does no work of its
 * own: no method chooses a language or a document, so a caller reads the field it wants and shows
 * the string as is. Every string has the same layout: a heading line, a blank line, then
 * paragraphs separated by blank lines. This keeps the three language versions of a document lined
 * up paragraph for paragraph.
 */
namespace ZplMasterApp
{
    /// <summary>
    /// A static class cannot be instantiated, so the texts are reached only as TextoLegal plus the
    /// field name. The fields are set when the class is first used. They are plain public static
    /// fields rather than constants or read-only fields, so any code can assign a new string to one
    /// at run time, and every later reader then sees that string instead of the text written here.
    /// </summary>
    public static class TextoLegal
    {
        // ==========================================
        // 1. TERMOS DE USO (Licença e Conduta)
        // ==========================================
        
        public static string TermosPT = "TERMOS DE USO\r\n\r\n" +
            "Ao utilizar o ZPL Master Pro, você adere aos termos da Brightvale Software, que regem a concessão de licença de uso não exclusiva, limitada e intransferível do software. O software é protegido por leis de propriedade intelectual, direitos autorais e demais legislações aplicáveis.\r\n\r\n" +
            "O uso do aplicativo implica ciência e aceitação dos Termos e Condições da Brightvale Software, bem como das demais políticas institucionais publicadas em seus canais oficiais. A utilização contínua do software após atualizações ou modificações nestes termos será considerada como aceitação das novas condições.\r\n\r\n" +
            "É estritamente proibido: (a) copiar, modificar ou criar obras derivadas do software; (b) realizar engenharia reversa, descompilação ou tentativa de extração do código-fonte; (c) remover ou alterar avisos de direitos autorais, marcas ou identificação do software; (d) utilizar o software de forma que viole legislações aplicáveis ou direitos de terceiros.\r\n\r\n" +
            "A licença é vinculada a um único identificador de hardware (HWID), sendo responsabilidade do usuário manter a segurança de suas credenciais e do ambiente em que o software é executado.\r\n\r\n" +
            "A Brightvale Software poderá suspender ou revogar o acesso ao software em caso de violação destes termos, uso fraudulento, tentativa de burlar mecanismos de licenciamento ou qualquer comportamento que comprometa a integridade do sistema.\r\n\r\n" +
            "O software é fornecido \"no estado em que se encontra\", podendo conter atualizações ou modificações ao longo do tempo. A Brightvale Software não garante funcionamento ininterrupto ou livre de erros e não se responsabiliza por perdas indiretas, incluindo perda de dados, interrupção de negócios ou danos decorrentes do uso inadequado do sistema.";

        /// <summary>
        /// English terms of use, the counterpart of TermosPT above, with the same six paragraphs in
        /// the same order: the license grant, acceptance of updated terms, the four lettered
        /// prohibitions (a) to (d), the binding to one hardware identifier, suspension or
        /// revocation, and the as-is disclaimer. A change to one language belongs in the other two
        /// as well, or the versions stop matching. Each paragraph except the last ends with
        /// "\r\n\r\n", two carriage-return and line-feed pairs. Where CRLF is read as a line break,
        /// this leaves one blank line between paragraphs. The last paragraph has no separator, so
        /// the string ends without a trailing newline.
        /// </summary>
        public static string TermosEN = "TERMS OF USE\r\n\r\n" +
            "By using ZPL Master Pro, you adhere to the terms of Brightvale Software, which govern the granting of a non-exclusive, limited, and non-transferable license to use the software. The software is protected by intellectual property laws, copyright, and other applicable legislation.\r\n\r\n" +
            "Use of the application implies knowledge and acceptance of Brightvale Software's Terms and Conditions, as well as other institutional policies published on its official channels. Continued use of the software after updates or modifications to these terms will be considered acceptance of the new conditions.\r\n\r\n" +
            "It is strictly prohibited to: (a) copy, modify, or create derivative works of the software; (b) perform reverse engineering, decompilation, or attempt to extract the source code; (c) remove or alter copyright notices, trademarks, or software identification; (d) use the software in a way that violates applicable laws or third-party rights.\r\n\r\n" +
            "The license is linked to a single hardware identifier (HWID), and it is the user's responsibility to maintain the security of their credentials and the environment in which the software is run.\r\n\r\n" +
            "Brightvale Software may suspend or revoke access to the software in case of violation of these terms, fraudulent use, attempts to bypass licensing mechanisms, or any behavior that compromises the system's integrity.\r\n\r\n" +
            "The software is provided \"as is\", and may contain updates or modifications over time. Brightvale Software does not guarantee uninterrupted or error-free operation and is not responsible for indirect losses, including data loss, business interruption, or damages arising from improper use of the system.";

        /// <summary>
        /// Spanish terms of use, matching TermosEN paragraph for paragraph, including the lettered
        /// list (a) to (d) written inline in one paragraph rather than as separate lines. Accented
        /// letters such as the one in the heading are ordinary characters of the string literal, so
        /// they appear correctly only if the source file is saved in an encoding the build reads as
        /// intended. The \" escapes place literal double quotes around the as-is phrase in the
        /// displayed text.
        /// </summary>
        public static string TermosES = "TÉRMINOS DE USO\r\n\r\n" +
            "Al utilizar ZPL Master Pro, usted se adhiere a los términos de Brightvale Software, que rigen la concesión de una licencia de uso no exclusiva, limitada e intransferible del software. El software está protegido por leyes de propiedad intelectual, derechos de autor y demás legislaciones aplicables.\r\n\r\n" +
            "El uso de la aplicación implica el conocimiento y la aceptación de los Términos y Condiciones de Brightvale Software, así como de las demás políticas institucionales publicadas en sus canales oficiales. El uso continuado del software tras actualizaciones o modificaciones de estos términos se considerará como aceptación de las nuevas condiciones.\r\n\r\n" +
            "Está estrictamente prohibido: (a) copiar, modificar o crear obras derivadas del software; (b) realizar ingeniería inversa, descompilación o intento de extracción do código fuente; (c) eliminar o alterar avisos de derechos de autor, marcas o identificación del software; (d) utilizar el software de forma que viole las legislaciones aplicables o los derechos de terceros.\r\n\r\n" +
            "La licencia está vinculada a un único identificador de hardware (HWID), siendo responsabilidad del usuario mantener la seguridad de sus credenciales y del entorno en el que se ejecuta el software.\r\n\r\n" +
            "Brightvale Software podrá suspender o revocar el acceso al software en caso de violación de estos términos, uso fraudulento, intento de eludir los mecanismos de concesión de licencias o cualquier comportamiento que comprometa la integridad del sistema.\r\n\r\n" +
            "El software se proporciona \"tal cual\", pudiendo contener actualizaciones o modificaciones a lo largo del tiempo. Brightvale Software no garantiza el funcionamiento ininterrumpido o libre de errores y no se responsabiliza de las pérdidas indirectas, incluida la pérdida de datos, la interrupción del negocio o los daños derivados del uso inadecuado del sistema.";

        // ==========================================
        // 2. POLÍTICA DE PRIVACIDADE (LGPD)
        // ==========================================
        
        public static string PrivacidadePT = "POLÍTICA DE PRIVACIDADE\r\n\r\n" +
            "Em conformidade com a Lei Geral de Proteção de Dados (LGPD - Lei nº 13.709/2018) e com a Política de Privacidade oficial da Brightvale Software, o ZPL Master Pro foi desenvolvido seguindo o princípio de \"Privacidade por Design\".\r\n\r\n" +
            "Processamento: Todos os dados relacionados às etiquetas, documentos e arquivos manipulados pelo software são processados localmente no dispositivo do usuário. A Brightvale Software não possui acesso ao conteúdo dos arquivos utilizados pelo aplicativo.\r\n\r\n" +
            "Coleta: Para fins de licenciamento e autenticação da licença, coletamos apenas o e-mail do titular e o identificador único de hardware (HWID). Esses dados são utilizados exclusivamente para validar a licença, prevenir uso simultâneo não autorizado e garantir a integridade do sistema.\r\n\r\n" +
            "Uso de Dados: Os dados coletados podem ser utilizados para validação de licenças, suporte técnico, prevenção de fraude e cumprimento de obrigações legais ou regulatórias.\r\n\r\n" +
            "Compartilhamento: A Brightvale Software não comercializa nem compartilha dados pessoais para fins publicitários. Em situações específicas, dados poderão ser compartilhados com prestadores de serviços técnicos ou autoridades competentes, quando necessário para cumprimento de obrigações legais ou proteção dos direitos da empresa.\r\n\r\n" +
            "Direitos do Usuário: O titular dos dados poderá solicitar acesso, correção, anonimização ou exclusão de seus dados pessoais, conforme previsto na LGPD.";

        /// <summary>
        /// English privacy policy, parallel to PrivacidadePT, with six paragraphs: the legal basis,
        /// local processing of label files, what is collected (the owner's email and the hardware
        /// identifier), how that data is used, sharing, and the data subject's rights. Every
        /// paragraph after the first opens with a label and a colon, such as Processing: or
        /// Collection:. The label is part of the plain text, not separate formatting, so it looks
        /// the same as the rest of the sentence when shown.
        /// </summary>
        public static string PrivacidadeEN = "PRIVACY POLICY\r\n\r\n" +
            "In compliance with the General Data Protection Law (LGPD - Law No. 13.709/2018) and with Brightvale Software's official Privacy Policy, ZPL Master Pro was developed following the \"Privacy by Design\" principle.\r\n\r\n" +
            "Processing: All data related to labels, documents, and files handled by the software are processed locally on the user's device. Brightvale Software does not have access to the content of the files used by the application.\r\n\r\n" +
            "Collection: For licensing and license authentication purposes, we only collect the owner's email and the unique hardware identifier (HWID). This data is used exclusively to validate the license, prevent unauthorized simultaneous use, and ensure system integrity.\r\n\r\n" +
            "Data Use: The data collected may be used for license validation, technical support, fraud prevention, and compliance with legal or regulatory obligations.\r\n\r\n" +
            "Sharing: Brightvale Software does not sell or share personal data for advertising purposes. In specific situations, data may be shared with technical service providers or competent authorities when necessary to comply with legal obligations or protect the company's rights.\r\n\r\n" +
            "User Rights: The data subject may request access, correction, anonymization, or deletion of their personal data, as provided for in the LGPD.";

        /// <summary>
        /// Spanish privacy policy, with the same six labelled paragraphs as PrivacidadeEN. The law
        /// is cited by name and number inside the text in all three languages, so a change to that
        /// citation has to be made in each of the three privacy strings. The \" escapes around the
        /// design principle's name put literal quote marks into the text.
        /// </summary>
        public static string PrivacidadeES = "POLÍTICA DE PRIVACIDAD\r\n\r\n" +
            "En cumplimiento de la Ley General de Protección de Datos (LGPD - Ley nº 13.709/2018) y de la Política de Privacidad oficial de Brightvale Software, ZPL Master Pro ha sido desarrollado siguiendo el principio de \"Privacidad desde el Diseño\".\r\n\r\n" +
            "Procesamiento: Todos los datos relacionados con las etiquetas, documentos y archivos manipulados por el software se procesan localmente en el dispositivo del usuario. Brightvale Software no tiene acceso al contenido de los archivos utilizados por la aplicación.\r\n\r\n" +
            "Recopilación: Con fines de concesión y autenticación de licencias, solo recopilamos el correo electrónico del titular y el identificador único de hardware (HWID). Estos datos se utilizan exclusivamente para validar la licencia, evitar el uso simultáneo no autorizado y garantizar la integridad del sistema.\r\n\r\n" +
            "Uso de datos: Los datos recopilados pueden utilizarse para la validación de licencias, el soporte técnico, la prevención del fraude y el cumplimiento de obligaciones legales o reglamentarias.\r\n\r\n" +
            "Intercambio: Brightvale Software no comercializa ni comparte datos personales con fines publicitarios. En situaciones específicas, los datos podrán ser compartidos con proveedores de servicios técnicos o autoridades competentes, cuando sea necesario para cumplir con obligaciones legales o proteger los derechos de la empresa.\r\n\r\n" +
            "Derechos del usuario: El interesado podrá solicitar el acceso, la rectificación, la anonimización o la supresión de sus datos personales, según lo previsto en la LGPD.";
            
        // ==========================================
        // 3. CONTRATO LEGAL DE LICENCIAMENTO
        // ==========================================

        public static string ContratoPT = "CONTRATO DE LICENCIAMENTO\r\n\r\n" +
            "Este contrato rege a aquisição e utilização do produto digital ZPL Master Pro, licenciado pela Brightvale Software. A aquisição do software concede ao usuário apenas o direito de uso da licença, não transferindo qualquer propriedade intelectual sobre o sistema.\r\n\r\n" +
            "A entrega do produto ocorre de forma digital, por meio de download ou ativação eletrônica, após confirmação do pagamento. O acesso ao software depende da ativação da licença vinculada ao identificador de hardware do dispositivo.\r\n\r\n" +
            "Direito de Arrependimento: Conforme a Política de Produtos Digitais da Brightvale Software, o reembolso poderá ser solicitado em até 7 dias corridos após a compra, desde que a chave de ativação não tenha sido utilizada. Após a ativação da licença em um dispositivo, entende-se que o produto digital foi consumido.\r\n\r\n" +
            "Vigência e Suporte: A licença garante acesso ao software, atualizações e suporte técnico durante o período contratado. Após o término da vigência, o uso do sistema poderá ser limitado ou suspenso até a renovação da licença.\r\n\r\n" +
            "Limitação de Responsabilidade: A Brightvale Software não se responsabiliza por interrupções causadas por falhas de internet, sistemas operacionais, softwares de terceiros, configurações inadequadas do ambiente do usuário ou eventos fora de seu controle.";

        /// <summary>
        /// English licensing agreement, with five paragraphs, one fewer than the terms and the
        /// privacy policy: the grant, digital delivery and activation, the right of withdrawal,
        /// term and support, and the limitation of liability. The 7-day refund window exists here
        /// only as words inside the sentence. Editing the number changes what the reader sees and
        /// nothing else in this class, and the same figure must be kept equal in ContratoPT and
        /// ContratoES.
        /// </summary>
        public static string ContratoEN = "LICENSING AGREEMENT\r\n\r\n" +
            "This agreement governs the purchase and use of the ZPL Master Pro digital product, licensed by Brightvale Software. The purchase of the software grants the user only the right to use the license, not transferring any intellectual property over the system.\r\n\r\n" +
            "The product is delivered digitally, via download or electronic activation, upon payment confirmation. Access to the software depends on the activation of the license linked to the device's hardware identifier.\r\n\r\n" +
            "Right of Withdrawal: According to Brightvale Software's Digital Products Policy, a refund may be requested within 7 calendar days after purchase, provided the activation key has not been used. Once the license is activated on a device, it is understood that the digital product has been consumed.\r\n\r\n" +
            "Term and Support: The license guarantees access to the software, updates, and technical support during the contracted period. After the term ends, use of the system may be limited or suspended until the license is renewed.\r\n\r\n" +
            "Limitation of Liability: Brightvale Software is not responsible for interruptions caused by internet failures, operating systems, third-party software, inadequate user environment settings, or events beyond its control.";

        /// <summary>
        /// Spanish licensing agreement, matching ContratoEN paragraph for paragraph, with the same
        /// 7-day withdrawal period written as text. Like every field in the class, it starts with
        /// its heading followed by "\r\n\r\n", so a caller that wants the title apart from the body
        /// can split at the first blank line. The remaining blank lines then divide the five body
        /// paragraphs.
        /// </summary>
        public static string ContratoES = "CONTRATO DE LICENCIA\r\n\r\n" +
            "Este contrato rige la adquisición y el uso del producto digital ZPL Master Pro, con licencia de Brightvale Software. La adquisición del software otorga al usuario únicamente el derecho de uso de la licencia, sin transferir ninguna propiedad intelectual sobre el sistema.\r\n\r\n" +
            "La entrega del producto se realiza de forma digital, mediante descarga o activación electrónica, tras la confirmación del pago. El acceso al software depende de la activación de la licencia vinculada ao identificador de hardware del dispositivo.\r\n\r\n" +
            "Derecho de desistimiento: De acuerdo con la Política de Productos Digitales de Brightvale Software, el reembolso podrá solicitarse en un plazo de 7 días naturales tras la compra, siempre que no se haya utilizado la clave de activación. Una vez activada la licencia en un dispositivo, se entiende que el producto digital ha sido consumido.\r\n\r\n" +
            "Vigencia y Soporte: La licencia garantiza el acceso al software, las actualizaciones y el soporte técnico durante el periodo contratado. Una vez finalizado el plazo, el uso del sistema podrá ser limitado o suspendido hasta la renovación de la licencia.\r\n\r\n" +
            "Limitación de responsabilidad: Brightvale Software no se hace responsable de las interrupciones causadas por fallos de Internet, sistemas operativos, software de terceros, configuración inadecuada del entorno del usuario o eventos fuera de su control.";
    }
}

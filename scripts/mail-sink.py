#!/usr/bin/python3
"""The payslip e-mails' mail server: Debian's aiosmtpd on HOST:PORT keeping each message in the maildir BOX.
It offers STARTTLS (required) with CERT/KEY down to TLS 1.0, the version Mono's SmtpClient asks for, and takes any
login, as the portal sends one. Usage: mail-sink.py HOST PORT CERT KEY BOX"""
import ssl, sys, time
from aiosmtpd.controller import Controller
from aiosmtpd.handlers import Mailbox
from aiosmtpd.smtp import AuthResult

host, port, cert, key, box = sys.argv[1], int(sys.argv[2]), sys.argv[3], sys.argv[4], sys.argv[5]
tls = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
tls.minimum_version = ssl.TLSVersion.TLSv1
tls.set_ciphers('DEFAULT:@SECLEVEL=0')
tls.load_cert_chain(cert, key)
Controller(Mailbox(box), hostname=host, port=port, tls_context=tls, require_starttls=True,
           authenticator=lambda *args: AuthResult(success=True)).start()
while True:
    time.sleep(3600)
